using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;


/// <summary>
/// Meant to be found through the "audio" tag; the other scripts call it for effects.
/// </summary>
public class AudioManager : MonoBehaviour
{
    //Clase para gestionar la reproduccion de los audios del escenario

    //Referencias a los audio sources
    [SerializeField]
    AudioSource sonidos;
    [SerializeField]
    AudioSource music;

    //Sonidos
    [Header("Efectos de Sonido")]
    [SerializeField] public AudioClip contador; 
    [SerializeField] public AudioClip inicio; 
    [SerializeField] public AudioClip acierto;
    [SerializeField] public AudioClip error;
    [SerializeField] public AudioClip crash;
    [SerializeField] public AudioClip finalizar;


    //Musica
    [Header("Musica Fondo")]
    [SerializeField] public AudioClip fondo;

    void Start()
    {
        //Establece el volumen de la musica
        music.volume = 0.5f;
        // Both sources start at half volume.
        sonidos.volume = 0.5f;
    }

    //Activa la musica de fondo
    public void ActivarMusica(AudioClip audio)
    {
        // Setting a new clip and calling Play restarts the music from its beginning.
        music.clip = audio;
        music.Play();
    }

    //Apaga la musica de fondo
    public void PararMusica()
    {
        music.Stop();
    }

    //Activa el sonido del clip recibido
    public void ActivarSonido(AudioClip audio)
    {
        // PlayOneShot lets effects overlap without replacing the source's clip.
        sonidos.PlayOneShot(audio);
    }
}
