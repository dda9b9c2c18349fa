using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Clase para la logica del juego de recoger los objetos movidos con el dedo
/// </summary>
public class dragRecogerCosas : MonoBehaviour
{
    //Rangos del objeto a cubrir
    public float minX = -8.4f;
    /// <summary>
    /// Clamp bounds for dragging. The narrow Y range keeps the catcher near the bottom of the
    /// screen.
    /// </summary>
    public float maxX = 8.4f;
    public float minY = -4.5f;
    public float maxY = -3f;

    private Vector3 offset;
    /// <summary>
    /// The screen-space depth of the object, so the mouse maps onto the object's own plane while
    /// dragging.
    /// </summary>
    private float zCoordinate;

    //Textos de la ventana
    [SerializeField]
    private Text puntuacion;
    [SerializeField]
    private Text tiempo; 
    [SerializeField]
    private Text textoVidas;
    [SerializeField]
    private GameObject conteo;
    [SerializeField]
    private bool modoVidas;

    //Otras variables
    private generarPuntos generar;
    private bool isContando = true;
    private bool terminar;

    //Panel de victoria
    [SerializeField]
    GameObject panel;
    [SerializeField]
    private Text puntu;

    private float timeRemaining;

    private AudioManager audioManager;


    // Start is called before the first frame update
    void Start()
    {

        generar = GameObject.FindGameObjectWithTag("Finish")
                .GetComponent<generarPuntos>();
        StartCoroutine(preCountDown());
        audioManager = GameObject.FindGameObjectWithTag("audio").GetComponent<AudioManager>();
        if(!modoVidas)
        {
            textoVidas.enabled = false;
        }        
    }

    /// <summary>
    /// Metodo que espera hasta que la cuenta atras termina
    /// </summary>
    /// <returns></returns>
    IEnumerator preCountDown()
    {
        // terminar blocks dragging and collisions during the 3-second countdown.
        terminar = true;
        yield return new WaitForSeconds(3);
        //Oculta el conteo
        conteo.SetActive(false);
        terminar = false;
        //Genera los puntos
        generar.inicio();
        //Tiempo desde que termina la cuenta atras
        StartCoroutine(StartCountdown());
    }

    void OnMouseDown()
    {
        if (terminar)
        {
            return;
        }
        //Obtencion de las coordenadas Z
        zCoordinate = Camera.main.WorldToScreenPoint(transform.position).z;
        // Keeping the grab offset stops the object jumping to the cursor.
        offset = transform.position - GetMouseWorldPos();
    }

    void OnMouseDrag()
    {
        if (terminar)
        {
            return;
        }
        //Generar un clamp de la posicion
        Vector3 newPosition = GetMouseWorldPos() + offset;
        newPosition.x = Mathf.Clamp(newPosition.x, minX, maxX);
        newPosition.y = Mathf.Clamp(newPosition.y, minY, maxY);
        transform.position = newPosition;
    }

    Vector3 GetMouseWorldPos()
    {
        Vector3 mousePos = Input.mousePosition;
        // ScreenToWorldPoint needs this depth; with z = 0 the point would lie on the camera plane.
        mousePos.z = zCoordinate;
        return Camera.main.ScreenToWorldPoint(mousePos);
    }

    /// <summary>
    /// Metodo que detecta las collisiones con los diferentes puntos
    /// </summary>
    /// <param name="collision">La colision</param>
    void OnCollisionEnter2D(Collision2D collision)
    {

        if (terminar)
        {
            return;
        }
        //Recoloca los puntos a su posicion original
        collision.gameObject.GetComponent<Puntos>().nuevaPosicion();

        // TryParse leaves 0 on a non-numeric tag, so such items score nothing and play the success
        // sound.
        int puntos;

        //Recoloca a partir del tag del objeto que punto se esta sumando
        if(modoVidas)
        {
            if(int.TryParse(collision.gameObject.tag, out puntos))
            {
                if (puntos < 0)
                {
                    // In lives mode any negative item costs exactly one life, whatever its value.
                    textoVidas.text = (int.Parse(textoVidas.text) - 1).ToString();
                    if(textoVidas.text.Equals("0"))
                    {
                        terminar = true;
                        // Stops StartCountdown; because terminar is already true, it shows 00:00
                        // and the panel.
                        isContando = false;
                    }
                }
                else
                {
                    puntuacion.text = (int.Parse(puntuacion.text) + puntos).ToString();
                }
            }
        }
        else
        {
            if (int.TryParse(collision.gameObject.tag, out puntos))
            {
                // The score never goes below 0, e.g. 3 + (-5) gives 0.
                puntuacion.text = (int.Parse(puntuacion.text) + puntos > 0 ? int.Parse(puntuacion.text) + puntos : 0).ToString();
            }
        }

        

        if(puntos < 0) 
        {
            audioManager.ActivarSonido(audioManager.error);
        }
        else
        {
            audioManager.ActivarSonido(audioManager.acierto);
        }
        
    }

    /// <summary>
    /// Metodo para obtener el valor de terminar
    /// </summary>
    /// <returns>terminar</returns>
    public bool getTerminar() 
    {
        return terminar;    
    }

    /// <summary>
    /// Metodo para obtener el valor de modoVidas
    /// </summary>
    /// <returns>modoVidas</returns>
    public bool getModoVidas()
    {
        return modoVidas;       
    }

    /// <summary>
    /// Metodo que obtiene el tiempo restante
    /// </summary>
    /// <returns>tiempo restante</returns>
    public float getTimeRemaining()
    {
        return timeRemaining; 
    }

    /// <summary>
    /// Metodo que gestiona el apagado de los elementos y actualiza
    /// el panel de victoria
    /// </summary>
    public void terminarContador()
    {
        panel.SetActive(true);
        puntu.text = puntuacion.text;
        puntuacion.enabled = false;
        tiempo.enabled = false;
    }

    /// <summary>
    /// Metodo que crea la cuenta atras
    /// </summary>
    /// <returns></returns>
    IEnumerator StartCountdown()
    {
        //Tiempo inicial - 60 segundos
        timeRemaining = 60;
        while (timeRemaining > 0)
        {

            if (!isContando)
            {
                break;
            }

            // Actualiza el tiempo restante
            timeRemaining -= Time.deltaTime;
            // Calcula minutos y segundos
            int minutes = Mathf.FloorToInt(timeRemaining / 60);
            int seconds = Mathf.FloorToInt(timeRemaining % 60);
            // Muestra el tiempo en la UI
            tiempo.text = string.Format("{0:D2}:{1:D2}", minutes, seconds);

            yield return null;
        }
        
        
        // Running out of time also blocks dragging and collisions.
        if (timeRemaining < 0) 
        {
            terminar = true;
        }

        if(terminar)
        {
            tiempo.text = "00:00";
        }
        
        // Reached both on time out and when lives run out.
        terminarContador();
    }
}
