using UnityEngine;

/// <summary>
/// A falling item that starts at y = 7 and respawns at the top once it reaches groundLevel. The
/// points it gives come from its tag and are read by dragRecogerCosas.
/// </summary>
public class Puntos : MonoBehaviour
{
    //Valores por defecto de las velocidades de los puntos
    private float groundLevel = -13f;
    private float tiempoEstablecido = 0.5f;
    /// <summary>
    /// Only used until the first direction flip in pattern 0, which replaces it with 4 to 8.
    /// </summary>
    private float delado = 0.01f;
    private float velocidadMinimo = -3;
    /// <summary>
    /// speed is drawn between these two negative values, so items move downward at roughly 3 to 4
    /// units per second.
    /// </summary>
    private float velocidadMaximo = -4;
    private float speed;


    //Variables usadas para hacer los distintos tipos de movimientos
    private bool moverse;
    private float tiempo;
    private bool moveX;

    //Script de player
    private dragRecogerCosas scriptPlayer;

    //Selector de movimientos
    int movimientoActual;
    // Start is called before the first frame update
    void Start()
    {
        //Obtiene el script de player
        scriptPlayer = GameObject.FindWithTag("player").GetComponent<dragRecogerCosas>();
        tiempo = tiempoEstablecido;
        nuevaPosicion();

        //Pone la linea de ground en un sitio mas abajo para los puntos de -5 y -1
        if(gameObject.tag == "-1" || gameObject.tag == "-5")
        {
            // -6 instead of -13 makes these items respawn sooner.
            groundLevel = -6f;
        }

        //Activa el movimiento frenetico de juego
        if(gameObject.tag == "-5" || gameObject.tag == "10")
        {
            // Only tags "-5" and "10" use the patterned movements; every other item falls
            // straight.
            moverse = true;
        }

        //Generar un move aleatorio
        movimientoActual = Random.Range(0, 6);
    }

    // Update is called once per frame
    void Update()
    {
        // Each pattern adds this vertical step, so the item keeps falling while it also moves
        // sideways.
        float moveY = speed * Time.deltaTime;

        //Si se mueve realiza uno de los 6 movimientos
        if (moverse)
        {
            Debug.Log(movimientoActual);
            switch (movimientoActual)
            {
                //Movimiento de derecha a izquierda 
                case 0:
                    tiempo -= Time.deltaTime;
                    // Al alcanzar el timepo se cambia la dirección del movimiento
                    if (tiempo < 0)
                    {
                        // Flips the horizontal direction every 0.5 seconds and picks a new
                        // sideways speed.
                        moveX = !moveX;
                        tiempo = tiempoEstablecido;
                        delado = Random.Range(4f, 8f); 
                    }

                    // Movimiento 
                    float moveXLado = (moveX) ? +delado : -delado;
                    gameObject.transform.Translate((moveXLado * Time.deltaTime), moveY, 0);
                    break;

                //Movimiento en forma de circulo
                case 1:
                    // Multiplying by deltaTime makes this a per-frame offset, so the item circles
                    // around its falling path.
                    float x = Mathf.Cos(Time.time * 10) * 8 * Time.deltaTime;
                    float y = Mathf.Sin(Time.time * 10) * 8 * Time.deltaTime;
                    gameObject.transform.Translate(x, moveY + y, 0);
                    break;

                //Movimiento de lado a lado
                case 2:
                    float move = Mathf.Sin(Time.time * 5) * 8 * Time.deltaTime;
                    gameObject.transform.Translate((move), moveY, 0);
                    break;

                //Movimiento de parabola a abajo
                case 3:
                    // The negative absolute value means the wave only adds extra downward
                    // movement.
                    float moveYParabola = -Mathf.Abs(Mathf.Sin(Time.time * 10) * 8 * Time.deltaTime);
                    gameObject.transform.Translate(0, moveY + moveYParabola, 0);
                    break;

                //Movimiento de izquierda a derecha en disminucion de altura
                case 4:
                    float moveXAleatorio = Random.Range(-20f, 20f) * Time.deltaTime;
                    // moveY is negative, so this stays downward at 1.0 to 1.3 times the normal
                    // fall.
                    float moveYAleatorio = -Mathf.Abs(Random.Range(1.0f, 1.3f) * moveY);
                    gameObject.transform.Translate((moveXAleatorio), moveYAleatorio, 0);
                    break;

                //Movimiento del eje x en forma de onda
                case 5:
                    // speed becomes more negative by 10 each second, so the fall accelerates until
                    // nuevaPosicion resets it.
                    speed = speed + (-10f * Time.deltaTime);
                    float moveXOnda = Mathf.Sin(Time.time * 5) * 2 * Time.deltaTime;
                    gameObject.transform.Translate((moveXOnda), moveY, 0);
                    break;
            }
        }
        else
        {
            gameObject.transform.Translate(0, speed * Time.deltaTime, 0);
        }
        

        //Comprueba si el punto ha llegado a ground para crear uno nuevo
        if (transform.position.y <= groundLevel)
        {
            nuevaPosicion();
        }


        //Comprobar si el juego ha acabado, para desaparecer este punto
        if (scriptPlayer.getTimeRemaining() <= 0) 
        {
            // getTimeRemaining is 0 until the player's countdown sets it to 60. An item updating
            // before that would disappear at once.
            desaparecer();
        }
    }  

    /// <summary>
    /// Metodo para generar una nueva posicion aleatoria
    /// </summary>
    public void nuevaPosicion()
    {
        float randomX = Random.Range(-7f, 7f);

        gameObject.transform.position = new Vector2(randomX, 7F);
        // Changes made through SetVelocidadMinima and SetVelocidadMaxima take effect here, at the
        // next respawn.
        speed = Random.Range(velocidadMinimo, velocidadMaximo);
        movimientoActual = Random.Range(0, 6);
    }

    /// <summary>
    /// Metodo para desactivar el objeto
    /// </summary>
    public void desaparecer()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Metodo para modificar la velocidad maxima
    /// </summary>
    /// <param name="maxima">Velocidad maxima</param>
    public void SetVelocidadMaxima(float maxima) 
    {
        velocidadMaximo = maxima;   
    }

    /// <summary>
    /// Metodo para modificar la velocidad mínima
    /// </summary>
    /// <param name="minima">Velocidad mínima</param>
    public void SetVelocidadMinima(float minima) 
    { 
        velocidadMinimo = minima; 
    }   
}
