using UnityEngine;

public class CambiarEscena : MonoBehaviour
{
    public int index; //Indica la escena que se cargara

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Metodo que incializa la escena asociada
    /// </summary>
    public void ChangeScene()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(index);
    }
}
