// Sustituto de Unity (el motor solo corre en su propio reproductor): el bucle de frames, las escenas,
// el tiempo, la entrada, la camara, la fisica 2D de cajas y el registro, de forma simple.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Solo del sustituto: el reproductor, que el host avanza frame a frame
    /// </summary>
    public static class Reproductor
    {
        //Objetos de la escena cargada, en orden de escena
        public static readonly List<GameObject> objetos = new List<GameObject>();

        //Sonidos que suenan y luces que se encienden, para que el host los muestre
        public static readonly List<string> sucesos = new List<string>();

        internal static readonly List<Coroutine> corrutinas = new List<Coroutine>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> contactos = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        internal static double tiempo;

        /// <summary>
        /// Avanza un frame: Awake y Start de los scripts nuevos, la fisica, Update y las corrutinas
        /// </summary>
        public static void Paso(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.frameCount++;
            tiempo += deltaTime;

            //Los scripts creados durante un Start tambien empiezan en este frame
            bool nuevos = true;
            while (nuevos)
            {
                nuevos = false;
                foreach (MonoBehaviour script in Activos<MonoBehaviour>().Where(s => !s.despierto))
                {
                    script.despierto = true;
                    script.Mensaje("Awake");
                }
                foreach (MonoBehaviour script in Activos<MonoBehaviour>().Where(s => !s.iniciado))
                {
                    if (Corre(script))
                    {
                        script.iniciado = nuevos = true;
                        script.Mensaje("Start");
                    }
                }
            }
            Fisica();
            foreach (MonoBehaviour script in Activos<MonoBehaviour>())
            {
                if (script.iniciado && Corre(script))
                {
                    script.Mensaje("Update");
                }
            }
            foreach (Coroutine corrutina in corrutinas.ToArray())
            {
                if (!corrutina.dueño.gameObject.activeInHierarchy || corrutina.Lista && !corrutina.Avanzar())
                {
                    corrutinas.Remove(corrutina);
                }
            }
        }

        static bool Corre(MonoBehaviour script) => script.enabled && script.gameObject.activeInHierarchy;

        internal static List<T> Activos<T>()
        {
            return objetos.Where(o => o.activeInHierarchy).SelectMany(o => o.componentes.OfType<T>()).ToList();
        }

        //Cuando dos cajas empiezan a solaparse, OnCollisionEnter2D llega a los scripts de ambas
        static void Fisica()
        {
            List<BoxCollider2D> cajas = Activos<BoxCollider2D>();
            var ahora = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < cajas.Count; i++)
            {
                for (int j = i + 1; j < cajas.Count; j++)
                {
                    if (cajas[i].Contiene(cajas[j].transform.position, cajas[j].size) && ahora.Add((cajas[i], cajas[j])) && !contactos.Contains((cajas[i], cajas[j])))
                    {
                        Enviar(cajas[i].gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = cajas[j].gameObject });
                        Enviar(cajas[j].gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = cajas[i].gameObject });
                    }
                }
            }
            contactos = ahora;
        }

        internal static void Enviar(GameObject objeto, string mensaje, params object[] argumentos)
        {
            foreach (MonoBehaviour script in objeto.componentes.OfType<MonoBehaviour>().ToList())
            {
                script.Mensaje(mensaje, argumentos);
            }
        }

        //Al cargar una escena desaparece todo lo de la anterior
        internal static void Vaciar()
        {
            objetos.Clear();
            corrutinas.Clear();
            contactos.Clear();
            Input.Soltar();
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }

        public static float time => (float)Reproductor.tiempo;

        public static int frameCount { get; internal set; }
    }

    public static class Application
    {
        //El host termina al recibirlo
        public static event Action quitting;

        public static void Quit()
        {
            quitting?.Invoke();
        }
    }

    public static class Debug
    {
        //Como el log del reproductor de Unity
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }
    }

    public static class Input
    {
        static GameObject presionado;

        public static Vector3 mousePosition { get; private set; }

        /// <summary>
        /// Solo del sustituto: el dedo toca la pantalla; el objeto con la caja tocada recibe OnMouseDown
        /// </summary>
        public static void Pulsar(Vector3 punto)
        {
            mousePosition = punto;
            Vector3 mundo = Camera.main.ScreenToWorldPoint(punto);
            presionado = Reproductor.Activos<BoxCollider2D>().FirstOrDefault(c => c.Contiene(mundo, Vector2.zero))?.gameObject;
            if (presionado != null)
            {
                Reproductor.Enviar(presionado, "OnMouseDown");
            }
        }

        //Solo del sustituto: el dedo se mueve sin soltar; el objeto tocado recibe OnMouseDrag
        public static void Mover(Vector3 punto)
        {
            mousePosition = punto;
            if (presionado != null)
            {
                Reproductor.Enviar(presionado, "OnMouseDrag");
            }
        }

        //Solo del sustituto: el dedo se levanta
        public static void Soltar()
        {
            presionado = null;
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main { get; } = new Camera();

        //Una unidad de pantalla es una unidad del mundo
        public Vector3 WorldToScreenPoint(Vector3 position) => position;

        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }

    public class BoxCollider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);

        //Si una caja con ese centro y tamaño se solapa con esta
        internal bool Contiene(Vector3 centro, Vector2 tamaño)
        {
            Vector3 propio = transform.position;
            return Mathf.Abs(propio.x - centro.x) * 2 <= size.x + tamaño.x && Mathf.Abs(propio.y - centro.y) * 2 <= size.y + tamaño.y;
        }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        //Solo del sustituto: la lista de escenas de la build, que el host llena
        public static readonly List<Action> escenas = new List<Action>();

        //Cambia los objetos de la escena cargada por los de la escena de ese indice
        public static void LoadScene(int sceneBuildIndex)
        {
            Reproductor.Vaciar();
            escenas[sceneBuildIndex]();
        }
    }
}
