using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Simon-style memory game. The isTiempo, isRepetir, isVida, isTiming and isSliding flags select
/// how errors, score and time behave.
/// </summary>
public class PuntuacionSimon : MonoBehaviour
{
    //Variable para indicar si el juego a terminado o no
    private bool isPaused;

    // Lista para almacenar los patrones generados.
    List<UnityEngine.UI.Button> patrones = new List<UnityEngine.UI.Button>();

    // Array para almacenar los botones del juego.
    [SerializeField]
    UnityEngine.UI.Button[] botones;

    // Referencia al elemento de texto en la UI.
    [SerializeField] 
    UnityEngine.UI.Text texto;

    [SerializeField] 
    UnityEngine.UI.Text tiempoText;

    // Array para almacenar imágenes de vidas en la UI (raw images).
    [SerializeField] 
    UnityEngine.UI.RawImage[] image;

    //Gestion del desarrollo del juego
    [Header("Cambiar Modo")]
    [SerializeField] 
    bool isTiempo;
    [SerializeField] 
    bool isRepetir;
    [SerializeField] 
    bool isVida;
    [SerializeField]
    bool isTiming;
    [SerializeField]
    bool isSliding;

    //Indice que indica el patron actual
    int actualIndex;

    //Indica la cantidad de vidas
    int vida;
    //Indica que el juego a termiando o no
    bool juegoTerminado;
    //Timepo restante
    float timeRemaining;

    int cantidadGenerar = 3;
    private float timing = 0.7f;

    //Boolean que indica si gnera mas elementos en modoTiempo
    private bool puntuaje;


    //Elementos de avion que se mueve
    [Header("valores segundo modo")]
    [SerializeField]
    Slider slider;
    [SerializeField]
    GameObject avion;
    [SerializeField]
    GameObject countdown;
    [SerializeField]
    float maxDistance;

    // Audio manager para la gestión de sonidos.
    private AudioManager audioManager;

    //Panel de victoria
    [SerializeField]
    GameObject panel;
    [SerializeField]
    Text puntu;


    // Método de inicialización del script.
    void Start()
    {
        // Inicializa las vidas usando el ultimo valor del array de vidas.
        vida = image.Length-1;

        //Obtiene el AudioManager
        audioManager = GameObject.FindGameObjectWithTag("audio").GetComponent<AudioManager>();

        //Si no esta en modo vidas desactiva los elementos del panel de vidas
        if (!isVida)
        {
            //Desactiva los puntos de vida si no es el modo vidas
            for (int i = 0; i < image.Length; i++)
            {
                image[i].gameObject.SetActive(false);
            }
        }

        //Realiza una conteo atrás
        StartCoroutine(PreCountDown());

        //Pone el indice inicial en 0
        actualIndex = 0;

        //Añade los colores en función de los modo
        if (isTiempo)
        {
            // Timed mode starts with a 3-colour pattern; the other modes start with one colour and
            // grow it.
            añadirColor(cantidadGenerar);
        }
        else
        {
            añadirColor(1);
        }
    }

    /// <summary>
    /// Metodo que hace una conteo atras de 4 segundos y luego comeinza la generacion de colores
    /// </summary>
    /// <returns></returns>
    IEnumerator PreCountDown()
    {
        //Desactiva los botones
        for (int i = 0; i < botones.Length; i++)
        {
            botones[i].gameObject.SetActive(false);
        }

        //Genera un sonido de contador por cada segundo
        for (int i = 0; i < 4; i++)
        {
            // Three countdown ticks, then the crash sound on the fourth second.
            if (i == 3)
            {
                //El ultimo sonido del contador es de crash para informar que el contador ha terminado
                audioManager.ActivarSonido(audioManager.crash);
            }
            else
            {
                audioManager.ActivarSonido(audioManager.contador);
            }
            yield return new WaitForSeconds(1);
        }

        //Activa los botones
        for (int i = 0; i < botones.Length; i++)
        {
            botones[i].gameObject.SetActive(true);
        }

        //Desactiva el contador
        countdown.SetActive(false);

        //Comeinza a mostrar los colores
        StartCoroutine(MostrarColores());

        //Si necesita del time para cambiar de dificultad
        if (isTiming)
        {
            // The minute starts after the pre-countdown, so those 4 seconds are not charged.
            StartCoroutine(StartCountdown());
        }
    }

    // Método llamado en cada frame.
    void Update()
    {
        if (isTiempo)
        {
            if (puntuaje)
            {
                // In timed mode the score counts completed rounds. recibirDatos sets puntuaje and
                // it is consumed here on the next frame.
                texto.text = (int.Parse(texto.text) + 1).ToString();
                puntuaje = false;
            } 
        }
        else
        {
            // In the other modes the score is simply the pattern length.
            texto.text= patrones.Count.ToString();
        }

    }

    // Método para recibir datos del botón presionado y validar el patrón.
    /// <summary>
    /// Metodo que recibe los datos del scrip pulsado
    /// </summary>
    /// <param name="name">Nombre del objeto pulsado</param>
    public void recibirDatos(string name)
    {
        // Verifica si el botón presionado coincide con el patrón actual.
        if (patrones[actualIndex].name == name)
        {
            //Añade el sonido de acierto
            audioManager.ActivarSonido(audioManager.acierto);
            actualIndex++;

            // Si se completan todos los patrones actuales, genera nuevos colores.
            if (actualIndex == patrones.Count)
            {
                //Comprueba si debe aumentar la velocidad del patron 
                if (int.Parse(texto.text) == 4 ||
                    int.Parse(texto.text) == 19 ||
                    int.Parse(texto.text) == 49 ||
                    int.Parse(texto.text) == 99) 
                {
                    timing = timing - 0.1f;
                }

                // Modo tiempo.
                if (isTiempo)
                {
                    //Comprueba si debe aumentar el número de colores que aumetna el patron 
                    if (int.Parse(texto.text) == 4 ||
                    int.Parse(texto.text) == 9 ||
                    int.Parse(texto.text) == 14 ||
                    int.Parse(texto.text) == 19 ||
                    int.Parse(texto.text) == 24 ||
                    int.Parse(texto.text) == 39 ||
                    int.Parse(texto.text) == 49 ||
                    int.Parse(texto.text) == 54 ||
                    int.Parse(texto.text) == 59 ||
                    int.Parse(texto.text) == 69 ||
                    int.Parse(texto.text) == 79 ||
                    int.Parse(texto.text) == 89 ||
                    int.Parse(texto.text) == 99) 
                    {    
                        // cantidadGenerar starts at 3 and can reach 16 after all 13 listed scores.
                        cantidadGenerar++;
                    }
                        
                    //Borra los patrones de color y añade nuevos en la cantidad establecida
                    patrones.Clear(); 
                    añadirColor(cantidadGenerar);

                    //Indica que se debe aumentar la puntuacion
                    puntuaje = true;

                    //Comeinza a mostrar los colores
                    StartCoroutine(MostrarColores());
                    
                }
                else
                {
                    //Modo normal añade un color de forma aleatoria e inicia nuevamente la secuencia
                    añadirColor(1);
                    StartCoroutine(MostrarColores());
                }
                
                // Safe to reset after starting MostrarColores, because it waits before enabling
                // input.
                actualIndex = 0;
            }
        }
        else
        {
            //Añade el sonido de error
            audioManager.ActivarSonido(audioManager.error);

            //En caso del modo vidas
            if (isVida)
            {
                //Resta una vida a cada error que cometa
                vida = vida - 1;

                //En caso de que sea 0 desactiva los botones y establece la variable de juegoTerminado a true
                if (vida+1 == 0)
                {
                    
                    desactivarBotones();
                    juegoTerminado = true;
                }
                else
                {
                    // En caso de cometer un error y no ser modo repetir borra los patrones y añade nuevos
                    if (isTiempo && !isRepetir)
                    {
                        patrones.Clear(); 
                        añadirColor(cantidadGenerar);
                    }

                    //Mmstrar los colores nuevamente
                    StartCoroutine(MostrarColores());
                }
                //Oculta las viddas
                image[vida + 1].enabled = false;

                //Restaura el indice de los colores
                actualIndex = 0;
            }
            else //En caso de modo timing
            {
                if (isTiming) 
                {
                    //Pierde 4 segundos por cada error que se comete
                    timeRemaining -= 4f;
                    timeRemaining = Mathf.Max(0, timeRemaining);

                    if (isTiempo)
                    {
                        // En caso de cometer un error y no ser modo repetir borra los patrones y añade nuevos
                        if (!isRepetir)
                        {
                            patrones.Clear(); 
                            añadirColor(cantidadGenerar);
                        }

                        //Mmstrar los colores nuevamente
                        StartCoroutine(MostrarColores());

                    }
                    else
                    {
                        //Mmstrar los colores nuevamente
                        StartCoroutine(MostrarColores());
                    }
                    

                    //Restaura el indice de los colores
                    actualIndex = 0;
                }
                else
                {
                    //Modo tiempo
                    if (isTiempo)
                    {
                        // En caso de cometer un error y no ser modo repetir borra los patrones y añade nuevos
                        if (!isRepetir)
                        {
                            patrones.Clear();
                            añadirColor(cantidadGenerar);
                        }

                        //Mmstrar los colores nuevamente
                        StartCoroutine(MostrarColores());

                        //Restaura el indice de los colores
                        actualIndex = 0;
                    }
                    else
                    {
                        // With no lives and no timer, the first error shows the result panel.
                        desactivarBotones();
                    }
                }
            }
                

            
        }
        
    }

    // Corutina que muestra los botones en secuencia.
    public IEnumerator MostrarColores()
    {
        // isPaused stops StartCountdown while the pattern plays, so watching it costs no time.
        isPaused = true;
        // Desactiva la interacción con los botones mientras se reproduce la secuencia.
        for (int i = 0; i < botones.Length; i++)
        {
            botones[i].interactable = false;
        }

        //Espera 0.5 segundos para que alguien pueda memorizar un nuevo patron 
        yield return new WaitForSeconds(0.5f);

        //Espera X segundos para que le de tiempo a memorizar
        yield return new WaitForSeconds(timing);

        // Ilumina cada patron en secuencia.
        for (int i = 0; i < patrones.Count; i++)
        {
            // Checked on every step so that a game ending mid-sequence stops the lights.
            if(juegoTerminado)
            {
                yield break;
            }

            //Reproduce el sonido de inicio 
            audioManager.ActivarSonido(audioManager.inicio);
            patrones[i].GetComponent<pulsado>().Iluminar();
            yield return new WaitForSeconds(timing);
        }

        // Reactiva la interacción con los botones después de la secuencia.
        if (!juegoTerminado)
        {
            for (int i = 0; i < botones.Length; i++)
            {
                botones[i].interactable = true;
            }
            // Stays paused when the game has ended, so the timer does not resume.
            isPaused = false;
        }
    }

    // Método para añadir colores aleatorios a la secuencia.
    public void añadirColor(int cantidad)
    {
        for (int i = 0; i < cantidad; i++)
        {
            // Picks with repetition, so the same button can appear several times in a row.
            patrones.Add(botones[Random.Range(0, botones.Length)]);
        }
    }

    /// <summary>
    /// Metodo que desactiva los botones que contiene la pantalla, actualiza el nuevo valor de la 
    /// puntuación, activa el panel de victoria y desactiva el panel de puntuación
    /// </summary>
    public void desactivarBotones()
    {
        //Desactivar todos los botones
        for (int i = 0; i < botones.Length; i++)
        {
            botones[i].interactable = false;
        }

        //Añade la puntuacion en el nuevo Panel de resultado
        puntu.text= texto.text;

        panel.SetActive(true);

        texto.enabled = false;
    }



    /// <summary>
    /// Metodo que hace una cuenta atras de 60 segundos, mostrando el tiempo o moviendo el avion
    /// </summary>
    /// <returns></returns>
    IEnumerator StartCountdown()
    {
        // The loop runs until timeRemaining drops below 0 or the game ends. A value of exactly 0
        // still loops.
        float timeLeft = 0;
        //Tiempo de inicio  
        timeRemaining = 60;
        float tolerance=0.05f;
        // Guarda la posición inicial de la primera imagen

        Vector3 initialPosition = avion.transform.position;
        //Ciclo principal
        while (timeRemaining >= timeLeft && !juegoTerminado)
        {
            // Verifica si el juego NO está en pausa
            if (!isPaused)
            {
                // Actualiza el tiempo restante descontando el tiempo transcurrido desde el último frame
                timeRemaining -= Time.deltaTime;

                // Comprueba si el tiempo restante es suficiente para reanudar el juego
                if (timeRemaining >= timeLeft + tolerance && !isPaused)
                {
                    isPaused = false; // Reanuda el juego
                }
            }


            // Calcula minutos y segundos
            int minutes = Mathf.FloorToInt(timeRemaining / 60);
            int seconds = Mathf.FloorToInt(timeRemaining % 60);
            //Si esta activo el slider
            if (isSliding)
            {
                //Resta al slider el tiempo empleado
                slider.value = timeRemaining;
                // Calcula el progreso (0 a 1) 
                float progress = slider.value / 60;

                // Aumenta el valor x en funcion del valor maxDistance
                float moveX = initialPosition.x + (maxDistance * (1 - progress));

                // Mueve la imagen desde el inicio al centro según el progreso
                Vector3 newPosition = avion.transform.position;
                newPosition.x = moveX;
                avion.transform.position = newPosition;
            }
            else
            {
                // Muestra el tiempo en la UI
                tiempoText.text = string.Format("{0:D2}:{1:D2}", minutes, seconds);
            }
            

            
            yield return null;
        }
        //En caso de haber acabado el tiempo lo actualiza
        tiempoText.text = "00:00";

        //Desactiva los botones
        desactivarBotones();

        //Actualiza la variable global
        juegoTerminado = true;

    }
}
