/*
 * Tests drive a Juego only through "pulsar" commands and read back the rendered screen, pulling
 * labelled values out with Valor. Buscar finds a word on the visible 6x6 grid so the tests can
 * press its cells in order, then check wrong presses, highlighting, scoring and the final panel.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Pantalla;

public class SopaDeLetrasTests
{
    //Busca la palabra en la sopa que se ve, de izquierda a derecha o de arriba a abajo, y devuelve sus celdas
    static string[] Buscar(string pantalla, string palabra)
    {
        for (int fila = 0; fila < 6; fila++)
        {
            for (int columna = 0; columna < 6; columna++)
            {
                foreach ((int df, int dc) in new[] { (0, 1), (1, 0) })
                {
                    // Cells are named "row,column", so GATO starting at 2,1 going right gives 2,1
                    // 2,2 2,3 2,4.
                    string[] celdas = palabra.Select((letra, i) => (fila + df * i) + "," + (columna + dc * i)).ToArray();
                    // Only each cell's first character is its letter, and a missing cell gives
                    // null, so a word running past the grid edge does not match.
                    if (celdas.Select((celda, i) => Valor(pantalla, celda)?[0] == palabra[i]).All(b => b))
                    {
                        return celdas;
                    }
                }
            }
        }
        return null;
    }

    [Fact]
    public void PulsarLasCeldasDeUnaPalabraLaEncuentraYUnaCeldaFueraDeLineaBorraLaSeleccion()
    {
        var juego = new Juego();
        string pantalla = juego.Ejecutar("pulsar Sopa de letras");
        string[] gato = Buscar(pantalla, "GATO");
        // Takes the bracketed name from the first bracketed line not ending in G, P or L.
        string otra = pantalla.Split('\n').First(l => l.StartsWith("[") && !"GPL".Contains(l[l.Length - 1])).Split(']')[0].Substring(1);
        pantalla = juego.Ejecutar("pulsar " + otra);
        Assert.Contains("* suena error", pantalla);
        // Unity colours print as RGBA(...), so this means no cell is highlighted after the
        // rejected press.
        Assert.DoesNotContain("RGBA", pantalla);

        Assert.Equal("G " + Color.yellow, Valor(juego.Ejecutar("pulsar " + gato[0]), gato[0]));
        // Pressing the selected cell again is rejected and drops its highlight.
        pantalla = juego.Ejecutar("pulsar " + gato[0]);
        Assert.Contains("* suena error", pantalla);
        Assert.Equal("G", Valor(pantalla, gato[0]));

        foreach (string celda in gato)
        {
            pantalla = juego.Ejecutar("pulsar " + celda);
        }
        Assert.Contains("* suena acierto", pantalla);
        Assert.Equal("1", Valor(pantalla, "Puntuacion"));
        Assert.All(gato, celda => Assert.EndsWith(Color.green.ToString(), Valor(pantalla, celda)));
    }

    [Fact]
    public void EncontrarTodasLasPalabrasMuestraElPanel()
    {
        var juego = new Juego();
        string pantalla = juego.Ejecutar("pulsar Sopa de letras");
        foreach (string palabra in Valor(pantalla, "Palabras").Split(' '))
        {
            // The final panel stays hidden until every listed word is found.
            Assert.Null(Valor(pantalla, "Resultado final"));
            foreach (string celda in Buscar(pantalla, palabra))
            {
                pantalla = juego.Ejecutar("pulsar " + celda);
            }
        }
        Assert.Equal("4", Valor(pantalla, "Resultado final"));
    }
}
