/*
 * Plays the falling-points game by reading each point's position from the screen and dragging the
 * animal under one chosen point. Each test enters a scene from the menu with Empezar, which also
 * parks the animal in a corner. Atrapar advances one 0.02 frame at a time and hands back both the
 * screen from just before the catch and the screen from the catch, so the tests can compare the
 * score or lives across it.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using static Pantalla;

public class RecogerPuntosTests
{
    //Espera a que un punto de ese valor este a punto de caer a la altura del animal, sin otros cerca, lo pone
    //debajo y devuelve la pantalla del frame en que suena y la de antes; despues aparta el animal a una esquina
    static string Atrapar(Juego juego, string valor, out string antes)
    {
        // 3000 frames of 0.02 give up to 60 seconds of game time to find a suitable point.
        for (int i = 0; i < 3000; i++)
        {
            antes = juego.Ejecutar("esperar 0.02");
            var puntos = Regex.Matches(antes, @"^(Punto\S+) en \((\S+), (\S+)\)", RegexOptions.Multiline)
                .Select(m => (nombre: m.Groups[1].Value, x: float.Parse(m.Groups[2].Value), y: float.Parse(m.Groups[3].Value))).ToList();
            // A point counts only if its name matches the value, it is between -3 and -2.7 in
            // height, and every other point is more than 3 units away sideways or lies outside
            // -6.5 to -1 in height, so no other point can touch the animal.
            var punto = puntos.FirstOrDefault(p => p.nombre == "Punto" + valor + "(Clone)" && p.y > -3 && p.y < -2.7f &&
                puntos.All(q => q == p || System.Math.Abs(q.x - p.x) > 3 || q.y < -6.5f || q.y > -1));
            if (punto.nombre != null)
            {
                // Arrastrar presses on the animal's box, moves it to the point's x at height -4
                // and then runs one frame.
                string pantalla = juego.Ejecutar($"arrastrar Animal {punto.x} -4");
                // Waits at most 10 more frames (0.2 s) for the sound that marks the catch.
                for (int j = 0; j < 10 && !pantalla.Contains("* suena"); j++)
                {
                    pantalla = juego.Ejecutar("esperar 0.02");
                }
                // Moves the animal to the corner again so it catches nothing else meanwhile.
                juego.Ejecutar("arrastrar Animal -9 -4");
                return pantalla;
            }
        }
        // If no point qualifies, both screens are empty, and the caller's parsing then fails the
        // test.
        antes = "";
        return "";
    }

    static Juego Empezar(string escena)
    {
        var juego = new Juego();
        juego.Ejecutar("pulsar " + escena);
        juego.Ejecutar("esperar 3");
        juego.Ejecutar("arrastrar Animal -9 -4");
        return juego;
    }

    [Fact]
    public void SinVidasLosPuntosSumanSinBajarDeCeroYAlMinutoSaleElPanel()
    {
        Juego juego = Empezar("Recoger puntos");
        string pantalla = Atrapar(juego, "-1", out string antes);
        Assert.Contains("* suena error", pantalla);
        // The score drops by one but stays at or above zero: 3 becomes 2, while 0 stays 0.
        Assert.Equal(System.Math.Max(int.Parse(Valor(antes, "Puntuacion")) - 1, 0), int.Parse(Valor(pantalla, "Puntuacion")));

        pantalla = Atrapar(juego, "5", out antes);
        Assert.Contains("* suena acierto", pantalla);
        Assert.Equal(int.Parse(Valor(antes, "Puntuacion")) + 5, int.Parse(Valor(pantalla, "Puntuacion")));

        //La puntuacion del panel es la ultima que se vio
        string puntuacion = null;
        // Frames advance until Puntuacion disappears, which marks the end panel; the last score
        // seen is kept to compare with it.
        while (Valor(pantalla, "Puntuacion") != null)
        {
            puntuacion = Valor(pantalla, "Puntuacion");
            pantalla = juego.Ejecutar("esperar 0.02");
        }
        Assert.Equal(puntuacion, Valor(pantalla, "Resultado final"));
        Assert.DoesNotContain("Punto", pantalla);
        Assert.Null(Valor(pantalla, "Vidas"));
    }

    [Fact]
    public void ConVidasCadaPuntoNegativoQuitaUnaYLaUltimaAcabaElJuego()
    {
        Juego juego = Empezar("Recoger puntos con vidas");
        string antes = "";
        // The check uses the screen from before each catch, so the loop also runs the catch made
        // at 1 life, which leaves 0.
        while (Valor(antes, "Vidas") != "1")
        {
            string vidas = Valor(Atrapar(juego, "-1", out antes), "Vidas");
            Assert.Equal(int.Parse(Valor(antes, "Vidas")) - 1, int.Parse(vidas));
        }
        string pantalla = juego.Ejecutar("esperar 0.1");
        Assert.Equal("0", Valor(pantalla, "Vidas"));
        Assert.NotNull(Valor(pantalla, "Resultado final"));
        Assert.DoesNotContain("Punto", pantalla);
    }
}
