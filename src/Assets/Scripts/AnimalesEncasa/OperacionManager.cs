using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Mental arithmetic round: shows a sum or a difference, puts the answer on one button tagged
/// "BotonSumar" and neighbouring numbers on the others, and runs a 60-second countdown that ends on
/// the score panel.
/// </summary>
public class OperacionManager : MonoBehaviour
{
    // Array para almacenar los botones del juego.
    UnityEngine.UI.Button[] botones;

    // Referencias a los elementos de texto de la UI.
    [SerializeField]
    Text num1;
    [SerializeField]
    Text num2;
    [SerializeField]
    Text resultado;
    [SerializeField]
    Text operacion;
    [SerializeField]
    Text tiempo;
    [SerializeField]
    Text puntuacion;
    [SerializeField]
    GameObject panel;
    [SerializeField]
    Text puntu;

    // Variable para controlar el estado de pausa del juego.
    private bool isContando = true;

    // Audio manager para la gestión de sonidos.
    private AudioManager audioManager;

    // Variable para almacenar el color actual de los botones.
    Color ColorActual;

    // Índice del botón que contiene la respuesta correcta.
    int index;

    // Método de inicialización del script.
    void Start()
    {
        // Inicializa el AudioManager desde la escena.
        audioManager = GameObject.FindGameObjectWithTag("audio").GetComponent<AudioManager>();

        // Encuentra todos los objetos con el tag "BotonSumar" y los agrega al array de botones.
        GameObject[] buttonObjects = GameObject.FindGameObjectsWithTag("BotonSumar");
        botones = new UnityEngine.UI.Button[buttonObjects.Length];
        for (int i = 0; i < buttonObjects.Length; i++)
        {
            botones[i] = buttonObjects[i].GetComponent<UnityEngine.UI.Button>();

            Debug.Log(botones[i].name);

            // Without this copy every listener would share the loop variable and report its final
            // value, buttonObjects.Length.
            int index = i; // Captura el valor actual de i
                           
            // Clausura para que diferentes botones sean diferenciables
            botones[i].onClick.AddListener(() => AlPulsarBoton(index));
            // Placeholder only; getAleatorio below rewrites the text of every button.
            botones[i].GetComponentInChildren<Text>().text = "5";
        }

        // Genera un ejercicio.
        getAleatorio();

        //Obtiene el color del boton
        ColorActual = botones[1].GetComponent<Image>().color;

        // Inicia la corutina de cuenta atras.
        StartCoroutine(Contador());
    }

    // Método llamado en cada frame (actualmente vacío).
    void Update()
    {

    }

    // Método llamado cuando se pulsa un botón.
    public void AlPulsarBoton(int index)
    {
        //Si es correcto llama a la corutina de corrección
        if (index == this.index)
        {
            // Correcto disables all buttons before its first yield, so further clicks during the
            // one-second feedback are ignored.
            StartCoroutine(Correcto());
        }
        //Indica el error
        else
        {
            audioManager.ActivarSonido(audioManager.error);
            // The wrong button stays red until the next correct answer resets all colours.
            botones[index].GetComponent<Image>().color = Color.red;
        }
    }

    // Método para generar una operación aleatoria.
    public void getAleatorio()
    {
        //Determinar que simbolo saldra, + o -
        char sim = Random.Range(0, 2) == 1 ? '+' : '-';

        //Determina los nº que se operaran entre 1 - 99
        int randomNum = Random.Range(1, 100);
        // Integer Random.Range excludes the maximum, so both operands are 1 to 99.
        int randomNum2 = Random.Range(1, 100);

        //Si la operacion es resta se ordena los numeros para que el 1º sea mayor que el 2º
        if (sim == '-' && randomNum < randomNum2) 
        {
            // Swapping keeps the difference non-negative, e.g. 12 - 40 becomes 40 - 12 = 28.
            int copy = randomNum;
            randomNum = randomNum2;
            randomNum2 = copy;
        }

        //Añade los resultados de las operaciones
        num1.text = randomNum.ToString();
        num2.text = randomNum2.ToString();

        operacion.text = sim.ToString();

        //Determina que boton contendra el valor de la operacion
        index = Random.Range(0, botones.Length);


        //Realiza la resta o la suma y lo muestra en el boton, el resto los genera a partir de los valores restantes
        if (sim == '+')
        {

            // The operands are parsed back from the labels just written, so the answer always
            // matches what is shown.
            botones[index].GetComponentInChildren<Text>().text = (int.Parse(num1.text) + int.Parse(num2.text)).ToString();
        }
        else
        {
            botones[index].GetComponentInChildren<Text>().text = (int.Parse(num1.text) - int.Parse(num2.text)).ToString();
        }
        
        Debug.Log(index);
        for (int i = 0; i < botones.Length; i++)
        {

            // Each button gets answer + (index - i). The button at index keeps the answer, because
            // when i == index it adds 0. E.g. answer 28 at index 2 of 4 gives 30, 29, 28, 27. A
            // difference of 0 gives negative neighbours.
            botones[i].GetComponentInChildren<Text>().text = (int.Parse(botones[index].GetComponentInChildren<Text>().text) + (index - i)).ToString();
        }

    }
    
    // Corutina que maneja la lógica de correcto.
    public IEnumerator Correcto()
    {
        // Reproduce una respuesta correcta
        audioManager.ActivarSonido(audioManager.acierto);
        // Freezes Contador for the feedback second, so that time is not counted.
        isContando = false;
        //Desactiva los botones momentaneamente
        for (int i = 0; i < botones.Length; i++)
        {

            botones[i].interactable = false;
        }

        //Muestra en el resultado el resultado de la operacion
        resultado.text = botones[index].GetComponentInChildren<Text>().text;

        //Aumenta en 1 la puntuacion
        puntuacion.text = (int.Parse(puntuacion.text) + 1).ToString();

        //Muestra que la operacion es correcta
        botones[index].GetComponent<Image>().color = Color.green;

        //Espera 1 segundo
        yield return new WaitForSeconds(1);

        //Reinicia el panel de resultado
        resultado.text = "0";
        // Resuming before getAleatorio lets the clock run again as the next exercise appears.
        isContando = true;

        //Activa los botones
        for (int i = 0; i < botones.Length; i++)
        {
            botones[i].interactable = true;
            botones[i].GetComponent<Image>().color = ColorActual;
        }

        //Genera una nueva operacion
        getAleatorio();
    }

    // Corutina que maneja la cuenta regresiva en segundos.
    public IEnumerator Contador()
    {
        // Counts only frames where isContando is true, so 60 seconds of actual play.
        float timeRemaining = 60;
        while (timeRemaining > 0)
        {
            //Si no esta activada la corutina de corrección
            if (isContando)
            {
                timeRemaining -= Time.deltaTime;

                int minutes = Mathf.FloorToInt(timeRemaining / 60);
                // E.g. 59.4 remaining shows 00:59. The value never reaches a full minute because
                // it starts at 60 and drops before the first display.
                int seconds = Mathf.FloorToInt(timeRemaining % 60);

                // Muestra el tiempo
                tiempo.text = string.Format("{0:D2}:{1:D2}", minutes, seconds);
            }


            yield return null;
        }

        //Desactiva todos los objetos no utilizados
        tiempo.enabled = false;
        puntuacion.enabled = false;
        resultado.enabled = false;
        for(int i = 0; i< botones.Length; i++)
        {
            botones[i].gameObject.SetActive(false);
        }
        // puntuacion is only disabled, not cleared, so its text can still be copied to the final
        // panel.
        puntu.text = puntuacion.text;
        panel.SetActive(true);  
    }
}
