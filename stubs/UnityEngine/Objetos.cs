// Sustituto de Unity (el motor solo corre en su propio reproductor): objetos, componentes,
// transformaciones y corrutinas, con lo que los scripts y el host de ejemplo usan de ellos.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>
        /// Clona un objeto con sus hijos y componentes. Los campos se copian, y las referencias
        /// a partes del original apuntan a las mismas partes del clon
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            var mapa = new Dictionary<Object, Object>();
            GameObject copia = Copiar(original, mapa);
            copia.name = original.name + "(Clone)";
            foreach (var par in mapa)
            {
                if (par.Key is Component componente && !(componente is Transform))
                {
                    CopiarCampos(componente, (Component)par.Value, mapa);
                }
            }
            return copia;
        }

        static GameObject Copiar(GameObject original, Dictionary<Object, Object> mapa)
        {
            var copia = new GameObject(original.name) { tag = original.tag };
            copia.SetActive(original.activeSelf);
            copia.transform.localPosition = original.transform.localPosition;
            copia.transform.localScale = original.transform.localScale;
            mapa[original] = copia;
            mapa[original.transform] = copia.transform;
            foreach (Component componente in original.componentes.Where(c => !(c is Transform)))
            {
                var nuevo = (Component)Activator.CreateInstance(componente.GetType());
                copia.Agregar(nuevo);
                mapa[componente] = nuevo;
            }
            foreach (Transform hijo in original.transform.hijos)
            {
                Copiar(hijo.gameObject, mapa).transform.SetParent(copia.transform, false);
            }
            return copia;
        }

        //Copia los campos de los scripts y componentes; los eventos y demas quedan como recien creados
        static void CopiarCampos(Component origen, Component destino, Dictionary<Object, Object> mapa)
        {
            object Mapear(object valor) => valor is Object o && mapa.TryGetValue(o, out Object copia) ? copia : valor;

            if (origen is Behaviour comportamiento)
            {
                ((Behaviour)destino).enabled = comportamiento.enabled;
            }
            for (Type tipo = origen.GetType(); tipo != typeof(MonoBehaviour) && tipo != typeof(Behaviour); tipo = tipo.BaseType)
            {
                foreach (FieldInfo campo in tipo.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object valor = campo.GetValue(origen);
                    if (valor is IList lista)
                    {
                        IList nueva = lista is Array arreglo ? (IList)arreglo.Clone() : (IList)Activator.CreateInstance(lista.GetType());
                        for (int i = 0; i < lista.Count; i++)
                        {
                            if (lista is Array) nueva[i] = Mapear(lista[i]);
                            else nueva.Add(Mapear(lista[i]));
                        }
                        campo.SetValue(destino, nueva);
                    }
                    else if (valor == null || valor is string || valor is Object || campo.FieldType.IsValueType)
                    {
                        campo.SetValue(destino, Mapear(valor));
                    }
                }
            }
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        bool activo = true;
        internal readonly List<Component> componentes = new List<Component>();

        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Reproductor.objetos.Add(this);
        }

        public bool activeSelf => activo;

        public bool activeInHierarchy => activo && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // Only the flag changes here, whereas Unity also calls OnEnable or OnDisable on the
            // scripts.
            activo = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake waits here for the next Reproductor.Paso, whereas Unity calls it inside
            // AddComponent when the object is active.
            T componente = new T();
            Agregar(componente);
            return componente;
        }

        internal void Agregar(Component componente)
        {
            componente.gameObject = this;
            componentes.Add(componente);
        }

        public T GetComponent<T>()
        {
            return componentes.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return componentes.OfType<T>().ToArray();
        }

        /// <summary>
        /// Solo del sustituto: saca el objeto y sus hijos de la escena, como un prefab de los assets
        /// </summary>
        public GameObject ComoPrefab()
        {
            Reproductor.objetos.Remove(this);
            foreach (Transform hijo in transform.hijos)
            {
                hijo.gameObject.ComoPrefab();
            }
            return this;
        }

        //Busquedas entre los objetos activos de la escena cargada, en orden de escena
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            // A tag that is not defined gives an empty array here, unlike Unity, which throws.
            return Reproductor.objetos.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        public static GameObject FindWithTag(string tag)
        {
            return FindGameObjectWithTag(tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        //Busca primero en el propio objeto y despues en sus hijos
        public T GetComponentInChildren<T>()
        {
            // This also searches inactive children, whereas Unity returns components only from
            // active GameObjects.
            T componente = GetComponent<T>();
            for (int i = 0; componente == null && i < transform.hijos.Count; i++)
            {
                componente = transform.hijos[i].GetComponentInChildren<T>();
            }
            return componente;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool despierto;
        internal bool iniciado;

        //Ejecuta la corrutina hasta su primer yield y la deja al reproductor
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var corrutina = new Coroutine(this, routine);
            // The coroutine starts even when the object is inactive, whereas Unity refuses and
            // logs an error.
            if (corrutina.Avanzar())
            {
                Reproductor.corrutinas.Add(corrutina);
            }
            return corrutina;
        }

        //Llama a un mensaje de Unity (Start, Update, OnMouseDown...) por su nombre, si el script lo tiene
        internal void Mensaje(string nombre, params object[] argumentos)
        {
            GetType().GetMethod(nombre, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, argumentos, null);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> hijos = new List<Transform>();

        public Transform parent { get; private set; }

        //Posicion relativa al padre
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            // Parent scale is ignored here, whereas Unity applies the parent's rotation and scale.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public void Translate(float x, float y, float z)
        {
            position = position + new Vector3(x, y, z);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 posicion = position;
            this.parent?.hijos.Remove(this);
            this.parent = parent;
            parent?.hijos.Add(this);
            if (worldPositionStays)
            {
                position = posicion;
            }
        }
    }

    public class Coroutine
    {
        internal readonly MonoBehaviour dueño;
        readonly IEnumerator rutina;
        int frame;
        double hasta;

        internal Coroutine(MonoBehaviour dueño, IEnumerator rutina)
        {
            this.dueño = dueño;
            this.rutina = rutina;
        }

        //yield null espera un frame; WaitForSeconds, ese tiempo de juego
        internal bool Avanzar()
        {
            if (!rutina.MoveNext())
            {
                return false;
            }
            frame = Time.frameCount;
            // Any other yielded value waits one frame, so yielding a nested coroutine does not
            // wait for it to finish as it does in Unity.
            hasta = Reproductor.tiempo + (rutina.Current is WaitForSeconds espera ? espera.segundos : 0);
            return true;
        }

        internal bool Lista => Time.frameCount > frame && Reproductor.tiempo >= hasta - 1e-6;
    }

    public class WaitForSeconds
    {
        internal readonly float segundos;

        public WaitForSeconds(float seconds)
        {
            segundos = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}
