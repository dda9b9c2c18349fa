using System.Linq;
using Xunit;

//El estado del motor es estatico: las pruebas no corren en paralelo
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Lee lo que muestra la pantalla del juego, como lo leeria el jugador
/// </summary>
static class Pantalla
{
    //Lo que sigue a "Nombre: " o a "[Nombre] " en la primera linea de ese objeto, o null si no se ve
    public static string Valor(string pantalla, string nombre)
    {
        string linea = pantalla.Split('\n').FirstOrDefault(l => l.StartsWith(nombre + ": ") || l.StartsWith("[" + nombre + "] "));
        // Skips the name plus ": " (2) or "[" and "] " (3), so "[Rojo] X" gives "X". Only the
        // first matching line counts.
        return linea?.Substring(nombre.Length + (linea.StartsWith("[") ? 3 : 2));
    }
}
