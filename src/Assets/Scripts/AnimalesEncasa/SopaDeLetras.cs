using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Clase para la logica de la sopa de letras: coloca las palabras, crea las celdas y comprueba
/// las letras que selecciona el jugador
/// </summary>
public class SopaDeLetras : MonoBehaviour
{
    //Instancia a la que llaman las celdas al pulsarse
    public static SopaDeLetras Instance;

    //Palabras a buscar y tamaño de la sopa
    [SerializeField]
    string[] palabras = { "GATO", "PERRO", "PEZ", "LORO" };
    [SerializeField]
    int filas = 6;
    [SerializeField]
    int columnas = 6;

    //Prefab de la celda y objeto donde se colocan las celdas
    [SerializeField]
    GameObject celdaPrefab;
    [SerializeField]
    Transform grid;

    //Textos de la ventana
    [SerializeField]
    Text textoPalabras;
    [SerializeField]
    Text puntuacion;

    //Panel de victoria
    [SerializeField]
    GameObject panel;
    [SerializeField]
    Text puntu;

    //Letras de la sopa, '\0' si la celda esta vacia
    char[,] letras;

    //Celdas seleccionadas, celdas de palabras encontradas y palabras encontradas
    List<LetraCelda> seleccion = new List<LetraCelda>();
    HashSet<LetraCelda> celdasEncontradas = new HashSet<LetraCelda>();
    List<string> encontradas = new List<string>();

    private AudioManager audioManager;

    void Awake()
    {
        // Set in Awake so it is ready before any cell's Start or click. With several instances,
        // the last one to wake wins.
        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Needs an object tagged "audio" with an AudioManager, or this throws and the board is
        // never built.
        audioManager = GameObject.FindGameObjectWithTag("audio").GetComponent<AudioManager>();

        //Coloca las palabras y rellena el resto con letras aleatorias
        letras = new char[filas, columnas];
        // Words go in before the random fill, so placement only meets '\0' or letters of earlier
        // words.
        foreach (string palabra in palabras)
        {
            colocarPalabra(palabra);
        }

        //Crea una celda por cada letra dentro del grid
        for (int fila = 0; fila < filas; fila++)
        {
            for (int columna = 0; columna < columnas; columna++)
            {
                if (letras[fila, columna] == '\0')
                {
                    // Random.Range with ints excludes the maximum, so this gives 'A' to 'Z'.
                    letras[fila, columna] = (char)('A' + Random.Range(0, 26));
                }
                GameObject celda = Instantiate(celdaPrefab);
                // Named "fila,columna", e.g. "2,3". The tests press cells by this name.
                celda.name = fila + "," + columna;
                // false keeps the prefab's local layout instead of its world position.
                celda.transform.SetParent(grid, false);
                celda.GetComponent<LetraCelda>().Inicializar(letras[fila, columna], fila, columna);
            }
        }

        //Muestra las palabras a buscar
        textoPalabras.text = string.Join(" ", palabras);
    }

    /// <summary>
    /// Metodo que coloca una palabra en una fila (de izquierda a derecha) o en una columna (de arriba
    /// a abajo), en un sitio donde cada celda este vacia o tenga ya la misma letra
    /// </summary>
    /// <param name="palabra">Palabra a colocar</param>
    void colocarPalabra(string palabra)
    {
        for (int intento = 0; intento < 1000; intento++)
        {
            bool horizontal = Random.Range(0, 2) == 0;
            // The start range leaves room for the word. PERRO (5 letters) in 6 columns can start
            // only at column 0 or 1.
            int fila = Random.Range(0, horizontal ? filas : filas - palabra.Length + 1);
            int columna = Random.Range(0, horizontal ? columnas - palabra.Length + 1 : columnas);

            //Comprueba que cabe
            bool cabe = true;
            for (int i = 0; i < palabra.Length; i++)
            {
                char letra = horizontal ? letras[fila, columna + i] : letras[fila + i, columna];
                // A cell may be shared when the letters match, so words can cross.
                cabe = cabe && (letra == '\0' || letra == palabra[i]);
            }

            if (cabe)
            {
                // Letters are written only after the whole span passed, so a rejected spot leaves
                // no partial word.
                for (int i = 0; i < palabra.Length; i++)
                {
                    if (horizontal) letras[fila, columna + i] = palabra[i];
                    else letras[fila + i, columna] = palabra[i];
                }
                return;
            }
        }
        // After 1000 failed spots the word is left off the board and only this error is logged.
        Debug.LogError("No cabe la palabra " + palabra);
    }

    /// <summary>
    /// Metodo que recibe la celda pulsada y comprueba si sigue la seleccion y forma una palabra
    /// </summary>
    /// <param name="celda">Celda pulsada</param>
    public void SeleccionarLetra(LetraCelda celda)
    {
        //La siguiente celda debe ser la de la derecha o la de abajo, siguiendo la misma linea
        bool enLinea = seleccion.Count == 0;
        if (!enLinea)
        {
            LetraCelda ultima = seleccion[seleccion.Count - 1];
            int df = celda.fila - ultima.fila;
            int dc = celda.columna - ultima.columna;
            // Only one step right (0,1) or down (1,0) is allowed. From the third cell on, df must
            // equal the first step's, which fixes the direction.
            enLinea = df >= 0 && dc >= 0 && df + dc == 1 &&
                (seleccion.Count == 1 || df == seleccion[1].fila - seleccion[0].fila);
        }

        //Letras seleccionadas junto con la nueva
        string texto = "";
        foreach (LetraCelda seleccionada in seleccion)
        {
            texto += seleccionada.letra;
        }
        // The new cell is included so the prefix test covers the full selection.
        texto += celda.letra;

        //Comprueba si alguna palabra por encontrar empieza por esas letras
        bool empieza = false;
        foreach (string palabra in palabras)
        {
            // Found words are skipped, so retracing one fails unless it also starts another word.
            empieza = empieza || (!encontradas.Contains(palabra) && palabra.StartsWith(texto));
        }

        //Indica el error y borra la seleccion
        if (!enLinea || !empieza)
        {
            // On error the pressed cell is not kept. The whole selection is dropped and found
            // cells go back to green.
            audioManager.ActivarSonido(audioManager.error);
            foreach (LetraCelda seleccionada in seleccion)
            {
                seleccionada.GetComponent<Image>().color = celdasEncontradas.Contains(seleccionada) ? Color.green : Color.white;
            }
            seleccion.Clear();
            return;
        }

        seleccion.Add(celda);
        celda.GetComponent<Image>().color = Color.yellow;

        //Si forma una palabra por encontrar la marca como encontrada
        if (System.Array.IndexOf(palabras, texto) >= 0 && !encontradas.Contains(texto))
        {
            // A word completes at the first exact match, so a word that is a prefix of a longer
            // one would end the selection there.
            encontradas.Add(texto);
            foreach (LetraCelda seleccionada in seleccion)
            {
                seleccionada.GetComponent<Image>().color = Color.green;
                celdasEncontradas.Add(seleccionada);
            }
            seleccion.Clear();
            // The score text must hold an integer or int.Parse throws.
            puntuacion.text = (int.Parse(puntuacion.text) + 1).ToString();
            audioManager.ActivarSonido(audioManager.acierto);

            //Si se han encontrado todas muestra el panel de victoria
            if (encontradas.Count == palabras.Length)
            {
                // The panel shows the same score as the window.
                puntu.text = puntuacion.text;
                panel.SetActive(true);
            }
        }
    }
}
