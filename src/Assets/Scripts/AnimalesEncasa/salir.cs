using UnityEngine;

public class salir : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Metodo que cierra el juego
    /// </summary>
    public void SalirDelJuego()
    {
        Debug.Log("Saliendo del juego...");

        Application.Quit();
    }
}
