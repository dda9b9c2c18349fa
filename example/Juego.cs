using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// La parte del reproductor de Unity: registra las escenas, carga la 0, avanza los frames,
/// recibe las ordenes del jugador y muestra la pantalla
/// </summary>
public class Juego
{
    //Tiempo de cada frame
    const float Frame = 0.02f;

    public bool terminado;

    public Juego()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Application.quitting += () => terminado = true;
        Escenas.Registrar();
        SceneManager.LoadScene(0);
        Reproductor.Paso(Frame);
    }

    /// <summary>
    /// Metodo que ejecuta una orden y devuelve lo que se oye y se ve despues
    /// </summary>
    /// <param name="linea">pulsar NOMBRE, arrastrar NOMBRE X Y o esperar S</param>
    public string Ejecutar(string linea)
    {
        Reproductor.sucesos.Clear();
        string[] partes = linea.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string orden = partes.FirstOrDefault();
        string aviso = null;
        if (orden == "pulsar" && partes.Length > 1)
        {
            aviso = Pulsar(string.Join(" ", partes.Skip(1)));
        }
        else if (orden == "arrastrar" && partes.Length > 3 && float.TryParse(partes[^2], out float x) && float.TryParse(partes[^1], out float y))
        {
            aviso = Arrastrar(string.Join(" ", partes.Skip(1).SkipLast(2)), new Vector3(x, y, 0));
        }
        else if (orden == "esperar" && partes.Length == 2 && float.TryParse(partes[1], out float segundos))
        {
            for (int i = 0; i < Math.Round(segundos / Frame); i++)
            {
                Reproductor.Paso(Frame);
            }
        }
        else
        {
            aviso = "Ordenes: pulsar NOMBRE, arrastrar NOMBRE X Y, esperar SEGUNDOS";
        }

        var salida = new StringBuilder();
        foreach (string suceso in Reproductor.sucesos)
        {
            salida.AppendLine("* " + suceso);
        }
        if (aviso != null)
        {
            salida.AppendLine(aviso);
        }
        return salida.Append(terminado ? "Fin del juego\n" : Pantalla()).ToString();
    }

    //Pulsa el boton si se ve y se puede pulsar; el toque ocupa un frame
    string Pulsar(string nombre)
    {
        Button boton = Reproductor.objetos.Where(o => o.name == nombre && o.activeInHierarchy).Select(o => o.GetComponent<Button>()).FirstOrDefault(b => b != null);
        if (boton == null)
        {
            return "No se ve ningun boton " + nombre;
        }
        if (!boton.interactable)
        {
            return nombre + " no se puede pulsar ahora";
        }
        boton.onClick.Invoke();
        Reproductor.Paso(Frame);
        return null;
    }

    //Toca el objeto y arrastra el dedo hasta el punto; el toque ocupa un frame
    string Arrastrar(string nombre, Vector3 destino)
    {
        GameObject objeto = Reproductor.objetos.FirstOrDefault(o => o.name == nombre && o.activeInHierarchy && o.GetComponent<BoxCollider2D>() != null);
        if (objeto == null)
        {
            return "No se ve nada que arrastrar llamado " + nombre;
        }
        Input.Pulsar(Camera.main.WorldToScreenPoint(objeto.transform.position));
        Input.Mover(Camera.main.WorldToScreenPoint(destino));
        Input.Soltar();
        Reproductor.Paso(Frame);
        return null;
    }

    /// <summary>
    /// Metodo que describe la pantalla: una linea por cada cosa que se ve, en orden de escena
    /// </summary>
    public string Pantalla()
    {
        var pantalla = new StringBuilder();
        foreach (GameObject objeto in Reproductor.objetos.Where(o => o.activeInHierarchy))
        {
            Text texto = objeto.GetComponent<Text>();
            Button boton = objeto.GetComponent<Button>();
            Image imagen = objeto.GetComponent<Image>();
            RawImage raw = objeto.GetComponent<RawImage>();
            Slider slider = objeto.GetComponent<Slider>();
            Vector3 posicion = objeto.transform.position;
            if (boton != null)
            {
                pantalla.Append($"[{objeto.name}] {boton.GetComponentInChildren<Text>()?.text}");
                pantalla.Append(boton.interactable ? "" : " (no se puede pulsar)");
                pantalla.AppendLine(imagen == null || imagen.color.Equals(Color.white) ? "" : " " + imagen.color);
            }
            else if (texto != null && texto.enabled && objeto.transform.parent?.GetComponent<Button>() == null)
            {
                pantalla.AppendLine($"{objeto.name}: {texto.text}");
            }
            if (raw != null && raw.enabled || objeto.GetComponent<BoxCollider2D>() != null)
            {
                pantalla.AppendLine($"{objeto.name} en ({posicion.x:0.00}, {posicion.y:0.00})");
            }
            if (slider != null)
            {
                pantalla.AppendLine($"{objeto.name}: {slider.value:0.00}");
            }
            foreach (AudioSource fuente in objeto.GetComponents<AudioSource>().Where(f => f.isPlaying))
            {
                pantalla.AppendLine("Musica: " + fuente.clip.name);
            }
        }
        return pantalla.AppendLine().ToString();
    }
}
