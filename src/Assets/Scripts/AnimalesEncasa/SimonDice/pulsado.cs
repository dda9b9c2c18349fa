using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering.Universal;

public class pulsado : MonoBehaviour
{

    //Luz que ilumina el boton
    [SerializeField]
    Light2D light;

    //El script General
    PuntuacionSimon script;

    // Start is called before the first frame update
    void Start()
    {
        //Obtiene el script
        script = GameObject.FindWithTag("Puntuacion").GetComponent<PuntuacionSimon>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Metodo que envia el nombre del botón que se pulso
    /// </summary>
    public void onClick()
    {
        Iluminar();
        script.recibirDatos(gameObject.name);
    }

    /// <summary>
    /// Corrutina que ilumina la luz durante 0.3f segundos
    /// </summary>
    /// <returns></returns>
    public IEnumerator encender()
    {
        light.intensity = 100f;
        yield return new WaitForSeconds(0.3f);
        light.intensity = 0f;

    }

    /// <summary>
    /// Metodo que llama a la corrutina de encender
    /// </summary>
    public void Iluminar()
    {
        StartCoroutine(encender());
    }
}
