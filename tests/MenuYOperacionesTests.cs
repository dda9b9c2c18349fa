/*
 * Checks the menu scene and the operations game through the text host: each test builds a fresh
 * Juego, which loads scene 0, then sends commands and reads the returned screen with
 * Pantalla.Valor. A null from Valor means no line for that object name, so the object is hidden or
 * gone.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Pantalla;

public class MenuYOperacionesTests
{
    [Fact]
    public void ElMenuAbreOperacionesYAlAcabarSuPanelMuestraLaPuntuacionYVuelve()
    {
        var juego = new Juego();
        // Seeing Numero1 right after the press shows the operations scene is loaded.
        Assert.NotNull(Valor(juego.Ejecutar("pulsar Operaciones"), "Numero1"));

        // 61 seconds is 3050 frames of 0.02; the test expects the round to have ended by then,
        // with the score panel shown and the answers and timer hidden.
        string pantalla = juego.Ejecutar("esperar 61");
        Assert.Equal("0", Valor(pantalla, "Resultado final"));
        Assert.Null(Valor(pantalla, "Respuesta1"));
        Assert.Null(Valor(pantalla, "Tiempo"));

        // The panel's Menu button must bring back the menu, where the "Sopa de letras" button line
        // appears.
        Assert.NotNull(Valor(juego.Ejecutar("pulsar Menu"), "Sopa de letras"));
    }

    [Fact]
    public void SalirTerminaElJuego()
    {
        var juego = new Juego();
        // Once Application.quitting sets terminado, Ejecutar appends "Fin del juego\n" instead of
        // the screen, and here no sound lines come before it.
        Assert.Equal("Fin del juego\n", juego.Ejecutar("pulsar Salir"));
        Assert.True(juego.terminado);
    }

    [Fact]
    public void LaMusicaSuenaYSePara()
    {
        var juego = new Juego();
        // AudioSource.Play adds "suena fondo" to the events, and Pantalla lists each playing
        // source as "Musica: fondo".
        string pantalla = juego.Ejecutar("pulsar Poner musica");
        Assert.Contains("* suena fondo", pantalla);
        Assert.Equal("fondo", Valor(pantalla, "Musica"));
        Assert.Null(Valor(juego.Ejecutar("pulsar Quitar musica"), "Musica"));
    }

    [Fact]
    public void LaRespuestaCorrectaPuntuaYTraeOtraOperacionYLaIncorrectaNoPuntua()
    {
        var juego = new Juego();
        string pantalla = juego.Ejecutar("pulsar Operaciones");
        int a = int.Parse(Valor(pantalla, "Numero1"));
        int b = int.Parse(Valor(pantalla, "Numero2"));
        // The expected result uses + when Signo is "+" and subtraction otherwise; Single then
        // demands exactly one answer button showing it.
        string resultado = (Valor(pantalla, "Signo") == "+" ? a + b : a - b).ToString();
        string[] respuestas = Enumerable.Range(1, 4).Select(i => "Respuesta" + i).ToArray();
        string correcta = respuestas.Single(r => Valor(pantalla, r) == resultado);

        // Pantalla appends a button's Image color only when it isn't white, so a wrong answer
        // shows as red.
        pantalla = juego.Ejecutar("pulsar " + respuestas.First(r => r != correcta));
        Assert.Contains("* suena error", pantalla);
        Assert.Equal("0", Valor(pantalla, "Puntuacion"));
        Assert.Contains(Color.red.ToString(), pantalla);

        pantalla = juego.Ejecutar("pulsar " + correcta);
        Assert.Contains("* suena acierto", pantalla);
        Assert.Equal("1", Valor(pantalla, "Puntuacion"));
        Assert.Equal(resultado, Valor(pantalla, "Resultado"));
        // Button line format: "[Respuesta2] 7 (no se puede pulsar) " plus the green color.
        Assert.Equal(resultado + " (no se puede pulsar) " + Color.green, Valor(pantalla, correcta));

        // A second later the test expects a new question: Resultado back to 0 and no button
        // colored or locked.
        pantalla = juego.Ejecutar("esperar 1");
        Assert.Equal("0", Valor(pantalla, "Resultado"));
        Assert.DoesNotContain("RGBA", pantalla);
        Assert.DoesNotContain("no se puede pulsar", pantalla);
    }
}
