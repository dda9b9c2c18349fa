/*
 * Builds every scene of the game in code by creating GameObjects, adding components and filling
 * their fields by name through reflection, as a saved scene file would. Registrar puts one Action
 * per scene into SceneManager.escenas, so a position in that list is the build index that
 * LoadScene and the CambiarEscena buttons use. Each game scene ends with Panel, which fills the
 * script's panel and puntu fields, and with Audio. Objects join Reproductor.objetos in creation
 * order, and the screen lists them in that order.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Las escenas del juego, construidas en codigo como las guardarian sus ficheros de escena
/// </summary>
public static class Escenas
{
    //Registra las escenas en el orden de la lista de la build
    public static void Registrar()
    {
        // Clearing first keeps the indices from 0 to 8 if Registrar runs more than once, because
        // appending again would shift nothing but would leave old entries in front.
        SceneManager.escenas.Clear();
        SceneManager.escenas.Add(Menu);
        SceneManager.escenas.Add(Operaciones);
        // Lambdas let one builder fill several indices with different modes: index 2 plays freely
        // and index 3 plays with lives.
        SceneManager.escenas.Add(() => RecogerPuntos(false));
        SceneManager.escenas.Add(() => RecogerPuntos(true));
        // The arguments are isTiempo, isRepetir, isVida, isTiming and isSliding in that order, so
        // index 4 is plain Simon and index 7 has timing and the plane.
        SceneManager.escenas.Add(() => Simon(false, false, false, false, false));
        SceneManager.escenas.Add(() => Simon(true, false, true, false, false));
        SceneManager.escenas.Add(() => Simon(true, true, false, true, false));
        SceneManager.escenas.Add(() => Simon(false, false, false, true, true));
        SceneManager.escenas.Add(Sopa);
    }

    // Escena 0: el menu
    static void Menu()
    {
        AudioManager audio = Audio();
        Texto("Titulo", "Animales en casa");
        string[] juegos = { "Operaciones", "Recoger puntos", "Recoger puntos con vidas", "Simon", "Simon con vidas", "Simon contrarreloj", "Simon avion", "Sopa de letras" };
        for (int i = 0; i < juegos.Length; i++)
        {
            // Scene 0 is this menu, so entry i loads scene i + 1; for example, "Simon" at i = 3
            // loads index 4 and "Sopa de letras" at i = 7 loads index 8.
            BotonEscena(juegos[i], i + 1, null);
        }
        Button salir = Boton("Salir", "Salir", null);
        salir.onClick.AddListener(salir.gameObject.AddComponent<salir>().SalirDelJuego);
        // The lambda reads audio.fondo when the button is clicked, after Audio has already filled
        // that field.
        Boton("Poner musica", "Poner musica", null).onClick.AddListener(() => audio.ActivarMusica(audio.fondo));
        Boton("Quitar musica", "Quitar musica", null).onClick.AddListener(audio.PararMusica);
    }

    // Escena 1: sumas y restas
    static void Operaciones()
    {
        OperacionManager manager = Objeto("Operaciones", null).AddComponent<OperacionManager>();
        Campos(manager, ("num1", Texto("Numero1", "")), ("operacion", Texto("Signo", "")), ("num2", Texto("Numero2", "")),
            ("resultado", Texto("Resultado", "0")), ("tiempo", Texto("Tiempo", "01:00")), ("puntuacion", Texto("Puntuacion", "0")));
        for (int i = 1; i <= 4; i++)
        {
            Boton("Respuesta" + i, "", null).gameObject.tag = "BotonSumar";
        }
        Panel(manager);
        Audio();
    }

    // Escenas 2 y 3: recoger los puntos que caen, libre o con vidas
    static void RecogerPuntos(bool modoVidas)
    {
        GameObject animal = Objeto("Animal", null);
        animal.tag = "player";
        animal.transform.position = new Vector3(0, -4, 0);
        // The points keep the default 1 by 1 box, so with this 2 by 1 box a point touches the
        // animal when |dx| * 2 <= 3 and |dy| * 2 <= 2, that is, within 1.5 across and 1
        // vertically.
        animal.AddComponent<BoxCollider2D>().size = new Vector2(2, 1);
        dragRecogerCosas drag = animal.AddComponent<dragRecogerCosas>();
        Campos(drag, ("modoVidas", modoVidas), ("puntuacion", Texto("Puntuacion", "0")), ("tiempo", Texto("Tiempo", "01:00")),
            ("textoVidas", Texto("Vidas", "3")), ("conteo", Texto("Conteo", "Preparados...").gameObject));
        Panel(drag);

        GameObject generador = Objeto("Generador", null);
        generador.tag = "Finish";
        Campos(generador.AddComponent<generarPuntos>(), ("canvas", Objeto("Canvas", null).AddComponent<Canvas>()),
            ("cinco", Punto("5")), ("diez", Punto("10")), ("menosuno", Punto("-1")), ("menoscinco", Punto("-5")));
        Audio();
    }

    //Prefab de un punto, con su valor en el tag
    static GameObject Punto(string valor)
    {
        // The point's value is kept as its tag string, for example "-5", and the name becomes
        // "Punto-5".
        GameObject punto = new GameObject("Punto" + valor) { tag = valor };
        punto.AddComponent<Puntos>();
        punto.AddComponent<BoxCollider2D>();
        // Taking the template out of the scene objects keeps it from being listed, from colliding
        // and from running; only its clones take part.
        return punto.ComoPrefab();
    }

    // Escenas 4 a 7: Simon dice, con los modos de juego
    static void Simon(bool isTiempo, bool isRepetir, bool isVida, bool isTiming, bool isSliding)
    {
        GameObject juego = Objeto("Simon", null);
        juego.tag = "Puntuacion";
        PuntuacionSimon simon = juego.AddComponent<PuntuacionSimon>();

        //Botones de colores, cada uno con su luz
        string[] nombres = { "Rojo", "Verde", "Azul", "Amarillo" };
        Color[] colores = { Color.red, Color.green, new Color(0, 0, 1), Color.yellow };
        Button[] botones = new Button[4];
        for (int i = 0; i < 4; i++)
        {
            // The labels are empty, so the screen lists each colour button by its name and its
            // non-white colour.
            botones[i] = Boton(nombres[i], "", null);
            botones[i].GetComponent<Image>().color = colores[i];
            pulsado pulsado = botones[i].gameObject.AddComponent<pulsado>();
            // The light is a child of its button, so it is active only while the button is.
            Campos(pulsado, ("light", Objeto("Luz " + nombres[i], botones[i].transform).AddComponent<Light2D>()));
            botones[i].onClick.AddListener(pulsado.onClick);
        }

        RawImage[] vidas = Enumerable.Range(1, 3).Select(i => Objeto("Vida" + i, null).AddComponent<RawImage>()).ToArray();
        for (int i = 0; i < 3; i++)
        {
            // This places the three life images at x = 6, 7 and 8 on the line y = 4.
            vidas[i].transform.position = new Vector3(6 + i, 4, 0);
        }
        Slider slider = Objeto("Recorrido", null).AddComponent<Slider>();
        slider.maxValue = 60;
        slider.value = 60;
        GameObject avion = Objeto("Avion", null);
        avion.transform.position = new Vector3(-8, 3, 0);
        // The plane's image is enabled only in sliding mode, and only an enabled RawImage makes
        // the screen print its position.
        avion.AddComponent<RawImage>().enabled = isSliding;

        // The timer starts at "01:00" only with timing and without the plane: index 6 shows it,
        // and index 7 starts empty.
        Campos(simon, ("botones", botones), ("texto", Texto("Puntuacion", "0")), ("tiempoText", Texto("Tiempo", isTiming && !isSliding ? "01:00" : "")),
            ("image", vidas), ("countdown", Texto("Cuenta atras", "Preparados...").gameObject), ("slider", slider), ("avion", avion),
            ("maxDistance", 16f), ("isTiempo", isTiempo), ("isRepetir", isRepetir), ("isVida", isVida), ("isTiming", isTiming), ("isSliding", isSliding));
        Panel(simon);
        Audio();
    }

    // Escena 8: sopa de letras
    static void Sopa()
    {
        SopaDeLetras sopa = Objeto("Sopa", null).AddComponent<SopaDeLetras>();
        Button celda = Boton("Celda", "", null);
        // GetComponentInChildren finds the "Etiqueta" child that Boton created, so each cell's
        // LetraCelda points at its own label.
        celda.gameObject.AddComponent<LetraCelda>().texto = celda.GetComponentInChildren<Text>();
        Campos(sopa, ("textoPalabras", Texto("Palabras", "")), ("puntuacion", Texto("Puntuacion", "0")),
            ("grid", Objeto("Grid", null).transform), ("celdaPrefab", celda.gameObject.ComoPrefab()));
        Panel(sopa);
        Audio();
    }

    //El objeto con tag "audio": su AudioManager, dos AudioSource y los clips con el nombre de su campo
    static AudioManager Audio()
    {
        // Each scene builds its own audio object because LoadScene empties every object of the
        // previous scene.
        GameObject objeto = Objeto("Audio", null);
        objeto.tag = "audio";
        AudioManager audio = objeto.AddComponent<AudioManager>();
        // These are two separate sources: sounds play on the first one and music on the second.
        Campos(audio, ("sonidos", objeto.AddComponent<AudioSource>()), ("music", objeto.AddComponent<AudioSource>()));
        foreach (string clip in new[] { "contador", "inicio", "acierto", "error", "crash", "finalizar", "fondo" })
        {
            // The clips are empty and named after their field, so the music line on screen shows
            // the field name, such as "fondo".
            Campos(audio, (clip, new AudioClip { name = clip }));
        }
        return audio;
    }

    //Panel de victoria, oculto, con la puntuacion y un boton que vuelve al menu
    static void Panel(MonoBehaviour script)
    {
        GameObject panel = Objeto("Panel", null);
        // The final score text is a child of the panel, so it stays hidden while the panel is.
        Campos(script, ("panel", panel), ("puntu", Texto("Resultado final", "0", panel.transform)));
        BotonEscena("Menu", 0, panel.transform);
        // The panel is deactivated last, and its children are then hidden too, because
        // activeInHierarchy also checks the parents.
        panel.SetActive(false);
    }

    static void BotonEscena(string nombre, int index, Transform padre)
    {
        Button boton = Boton(nombre, nombre, padre);
        CambiarEscena cambiar = boton.gameObject.AddComponent<CambiarEscena>();
        // The index is set before any click, and ChangeScene reads it then.
        cambiar.index = index;
        boton.onClick.AddListener(cambiar.ChangeScene);
    }

    //Boton con su imagen y el texto de su etiqueta en un hijo
    static Button Boton(string nombre, string etiqueta, Transform padre)
    {
        GameObject objeto = Objeto(nombre, padre);
        objeto.AddComponent<Image>();
        // The label lives in a child named "Etiqueta"; the screen prints its text beside the
        // button and leaves out the child's own line.
        Texto("Etiqueta", etiqueta, objeto.transform);
        return objeto.AddComponent<Button>();
    }

    static Text Texto(string nombre, string texto, Transform padre = null)
    {
        Text componente = Objeto(nombre, padre).AddComponent<Text>();
        componente.text = texto;
        return componente;
    }

    static GameObject Objeto(string nombre, Transform padre)
    {
        GameObject objeto = new GameObject(nombre);
        // With false, the local position stays at zero; a null parent leaves the object at the
        // root.
        objeto.transform.SetParent(padre, false);
        return objeto;
    }

    //Asigna los campos serializados, como lo haria la escena
    static void Campos(object script, params (string campo, object valor)[] campos)
    {
        foreach (var (campo, valor) in campos)
        {
            // GetField only finds private fields that the script's own class declares, not those
            // of its base classes. A misspelled name gives null and then a NullReferenceException,
            // and a value of the wrong type makes SetValue throw an ArgumentException.
            script.GetType().GetField(campo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, valor);
        }
    }
}
