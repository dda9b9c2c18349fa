using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Clase para gestionar la manera en la que se generan los puntos en el minijuego de mover el 
/// animal para recoger los puntos
/// </summary>
public class generarPuntos : MonoBehaviour
{
    //Lista de los diferentes prefabs de puntos
    List<GameObject> listaPuntos = new List<GameObject>();

    //Prefabricados con los que trabaja
    [SerializeField]
    Canvas canvas;
    [SerializeField]
    GameObject cinco;
    [SerializeField]
    GameObject diez;
    [SerializeField]
    GameObject menosuno;
    [SerializeField]
    GameObject menoscinco;

    //Variables para los diferentes minutajes del juego
    private bool primeraParte = true;
    private bool segundaParte = true;
    private bool terceraParte = true;
    private bool cuartaParte = true;
    private bool quintaParte = true;

    //Lista que indica los objetos generados
    List<GameObject> generados = new List<GameObject>();

    //Script para obtener los eventos sobre el player
    private dragRecogerCosas script;

    // Start is called before the first frame update
    void Start()
    {
        script = GameObject.FindGameObjectWithTag("player")
                .GetComponent<dragRecogerCosas>();
    }

    /// <summary>
    /// Metodo para iniciar la generacion de los puntos
    /// </summary>
    public void inicio()
    {
        for (int i = 0; i < 3; i++)
        {
            generarObjeto(cinco);
        }
        
    }

    /// <summary>
    /// Metodo que se llama en cada frame para comprobar los diferentes eventos del juego
    /// </summary>
    void Update()
    {
        //Desactiva cualquier objeto que sigua visible
        if (script.getTerminar())
        {
            if(generados.Count > 0)
            {
                for (int i = 0; i < generados.Count; i++)
                {
                    //Apaga el objeto
                    generados[i].SetActive(false);
                }
            }
            
            return;
        }
        //Genera dos menosuno y un 10
        if (script.getTimeRemaining() < 50 && primeraParte)
        {
            generarObjeto(diez);
            generarObjeto(menosuno);
            generarObjeto(menosuno);
            primeraParte = false;

            //Aumenta la cantidad de velocidad y cade mas rapido
            for(int i = 0; i < generados.Count; i++)
            {
                generados[i].GetComponent<Puntos>().SetVelocidadMinima(-4f);
                generados[i].GetComponent<Puntos>().SetVelocidadMaxima(-7f);
            }
        }

        //Genera un 5, un -5 y dos 10 en modo gratis
        //En el modo vidas solo se genera un 5 y un 10
        if (script.getTimeRemaining() < 20 && cuartaParte)
        {
            if (!script.getModoVidas())
            {
                generarObjeto(menoscinco);
                generarObjeto(diez);
            }
            
            generarObjeto(cinco);
            generarObjeto(diez);
            //Aumenta la cantidad de velocidad y cade mas rapido
            for (int i = 0; i < generados.Count; i++)
            {
                generados[i].GetComponent<Puntos>().SetVelocidadMinima(-6f);
                generados[i].GetComponent<Puntos>().SetVelocidadMaxima(-10f);
            }

            //Evitar que se ejecute de nuevo
            cuartaParte = false;
        }

        //Genera un 10
        if (script.getTimeRemaining() < 10 && terceraParte)
        {
            generarObjeto(diez);
            terceraParte = false;
        }
    }

    /// <summary>
    /// Metodo que se encarga de crear un objeto a partir de un prefabricado
    /// </summary>
    /// <param name="obj">Objeto que seintanciara</param>
    public void generarObjeto(GameObject obj)
    {
        if (obj != null && canvas != null)
        {
            //Genera el objeto
            GameObject instance = Instantiate(obj);

            //Coloca el objeto dentro del canvas
            instance.transform.SetParent(canvas.transform, false);

            // Asegura que el objeto sea hijo del canvas y visible
            instance.transform.localPosition = Vector3.zero;
            instance.transform.localScale = Vector3.one;

            //La añade a una lista de Generados
            generados.Add(instance);
        }
        else
        {
            Debug.LogError("Prefab u Canvas no asignados.");
        }
    }
}
