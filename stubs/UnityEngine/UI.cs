// Sustituto de Unity (el motor solo corre en su propio reproductor): la interfaz (UnityEngine.UI),
// el audio y la luz 2D de URP. En vez de pintar o sonar, avisan al host de lo que se ve y se oye.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> llamadas = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            llamadas.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction llamada in llamadas.ToArray())
            {
                llamada();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick { get; } = new UnityEvent();

        public bool interactable = true;
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
    }

    public class RawImage : Behaviour
    {
    }

    public class Slider : Behaviour
    {
        public float minValue;
        public float maxValue = 1;
        float valor;

        public float value { get => valor; set => valor = Mathf.Clamp(value, minValue, maxValue); }
    }

}

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public AudioClip clip;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Reproductor.sucesos.Add("suena " + clip.name);
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            Reproductor.sucesos.Add("suena " + clip.name);
        }
    }
}

namespace UnityEngine.Audio
{
    //Solo para que exista el espacio de nombres que AudioManager usa
    public class AudioMixer
    {
    }
}

namespace UnityEngine.Rendering.Universal
{
    public class Light2D : Behaviour
    {
        float intensidad;

        public float intensity
        {
            get => intensidad;
            set
            {
                if (intensidad <= 0 && value > 0)
                {
                    Reproductor.sucesos.Add("se enciende " + name);
                }
                intensidad = value;
            }
        }
    }
}
