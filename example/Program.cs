using System;

//Hace de reproductor de Unity: carga la escena 0 y lee una orden por linea, que hace de toque del jugador
Juego juego = new Juego();
Console.Write(juego.Pantalla());
string linea;
while (!juego.terminado && (linea = Console.ReadLine()) != null)
{
    Console.Write(juego.Ejecutar(linea));
}
