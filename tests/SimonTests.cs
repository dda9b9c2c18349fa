/*
 * Plays the Simon scenes by reading which lights turn on from the event lines and pressing colored
 * buttons. Light2D reports "se enciende" plus its name, and Luces turns those lines into the
 * sequence in the order the lights came on. Fallar waits for the sequence and then presses a wrong
 * button.
 */
using System.Linq;
using Xunit;
using static Pantalla;

public class SimonTests
{
    static readonly string[] Botones = { "Rojo", "Verde", "Azul", "Amarillo" };

    //Los botones que se iluminan, en orden
    static string[] Luces(string salida)
    {
        // 18 is the length of "* se enciende Luz ", so only the color name is kept.
        return salida.Split('\n').Where(l => l.StartsWith("* se enciende Luz ")).Select(l => l.Substring(18)).ToArray();
    }

    //Espera a que se muestre la secuencia y pulsa un boton que no es el primero
    static string Fallar(Juego juego, int segundos)
    {
        // Any button other than the first light is a wrong press.
        string primero = Luces(juego.Ejecutar("esperar " + segundos))[0];
        return juego.Ejecutar("pulsar " + Botones.First(b => b != primero));
    }

    [Fact]
    public void RepetirLaSecuenciaLaAlargaYUnFalloAcabaElJuego()
    {
        var juego = new Juego();
        juego.Ejecutar("pulsar Simon");
        // The first round shows a single light within 6 seconds.
        string[] secuencia = Luces(juego.Ejecutar("esperar 6"));
        Assert.Single(secuencia);

        Assert.Contains("* suena acierto", juego.Ejecutar("pulsar " + secuencia[0]));
        // After a correct press the next sequence repeats the earlier light and adds one more.
        string[] siguiente = Luces(juego.Ejecutar("esperar 3"));
        Assert.Equal(2, siguiente.Length);
        Assert.Equal(secuencia[0], siguiente[0]);

        string pantalla = juego.Ejecutar("pulsar " + Botones.First(b => b != siguiente[0]));
        Assert.Contains("* suena error", pantalla);
        Assert.Equal("2", Valor(pantalla, "Resultado final"));
        // These buttons have no child text, so their line has two spaces before the locked mark.
        Assert.Contains("[Rojo]  (no se puede pulsar)", pantalla);
    }

    [Fact]
    public void ConVidasCadaFalloQuitaUnaYElTerceroAcabaElJuego()
    {
        var juego = new Juego();
        juego.Ejecutar("pulsar Simon con vidas");
        // The first round gets 8 seconds because the test expects a longer wait before the
        // sequence; later rounds get 4.
        string pantalla = Fallar(juego, 8);
        // Lives are listed by position as "Vida3 en ..."; each failure hides the highest one.
        Assert.DoesNotContain("Vida3 en", pantalla);
        Assert.Contains("Vida2 en", pantalla);
        pantalla = Fallar(juego, 4);
        Assert.DoesNotContain("Vida2 en", pantalla);
        Assert.Contains("Vida1 en", pantalla);
        Assert.Null(Valor(pantalla, "Resultado final"));

        pantalla = Fallar(juego, 4);
        Assert.DoesNotContain("Vida1 en", pantalla);
        Assert.Equal("0", Valor(pantalla, "Resultado final"));
    }

    [Fact]
    public void ContrarrelojUnFalloCuestaCuatroSegundosYRepiteLaSecuencia()
    {
        var juego = new Juego();
        juego.Ejecutar("pulsar Simon contrarreloj");
        string salida = juego.Ejecutar("esperar 8");
        string[] secuencia = Luces(salida);
        // Substring(3) drops the first three characters of the Tiempo value, leaving the number.
        int antes = int.Parse(Valor(salida, "Tiempo").Substring(3));

        string pantalla = juego.Ejecutar("pulsar " + Botones.First(b => b != secuencia[0]));
        Assert.Contains("* suena error", pantalla);
        Assert.Equal(antes - 4, int.Parse(Valor(pantalla, "Tiempo").Substring(3)));
        // After a failure the same sequence is shown again.
        Assert.Equal(secuencia, Luces(juego.Ejecutar("esperar 4")));
    }

    [Fact]
    public void ElAvionAvanzaConElTiempo()
    {
        var juego = new Juego();
        juego.Ejecutar("pulsar Simon avion");
        float X(string pantalla) => float.Parse(pantalla.Split("Avion en (")[1].Split(',')[0]);
        float antes = X(juego.Ejecutar("esperar 6"));
        // Over 10 seconds the plane must move more than 2 units to the right.
        Assert.True(X(juego.Ejecutar("esperar 10")) > antes + 2);
    }
}
