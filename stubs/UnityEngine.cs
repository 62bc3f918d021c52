// Sustituto del motor Unity (UnityEngine y UnityEngine.UI): no es Unity. Solo los miembros que llaman
// los scripts del juego, mas el bucle de fotogramas (Motor) que hace de reproductor: Awake al añadir un
// componente a un objeto activo, Start antes de su primer Update, Update una vez por fotograma y las
// corrutinas reanudadas cuando acaba su WaitForSeconds, con un fotograma fijo de tiempo de juego.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
    }

    public class GameObject : Object
    {
        private bool activo = true;
        internal List<Component> componentes = new List<Component>();

        public GameObject(string nombre)
        {
            name = nombre;
            transform = new Transform();
            transform.gameObject = this;
            componentes.Add(transform);
            Motor.objetos.Add(this);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activo; } }
        public bool activeInHierarchy
        {
            get { return activo && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Only the flag changes here: a component added while the object was inactive gets Awake
        /// at the next Motor.Fotograma, not at this call as in Unity.
        /// </summary>
        public void SetActive(bool valor)
        {
            activo = valor;
        }

        public T GetComponent<T>()
        {
            return componentes.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T componente = new T();
            componente.gameObject = this;
            componentes.Add(componente);
            MonoBehaviour comportamiento = componente as MonoBehaviour;
            if (comportamiento != null)
            {
                Motor.comportamientos.Add(comportamiento);
                if (activeInHierarchy)
                {
                    comportamiento.Despierta();
                }
            }
            return componente;
        }

        //Solo encuentra objetos activos, como en Unity
        public static GameObject Find(string nombre)
        {
            return Motor.objetos.FirstOrDefault(o => o.name == nombre && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        private GameObject objeto;

        public GameObject gameObject
        {
            get { return objeto; }
            // The name is copied once, so renaming the object later does not rename its
            // components, unlike Unity, where a component's name is its object's name.
            internal set { objeto = value; name = value.name; }
        }
        public Transform transform { get { return objeto.transform; } }

        public T GetComponent<T>()
        {
            return objeto.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        private Transform padre;
        private List<Transform> hijos = new List<Transform>();

        /// <summary>
        /// A plain stored vector with no link to the parent: moving a parent leaves its children
        /// where they are, unlike Unity, where position is world space worked out through the
        /// parent chain.
        /// </summary>
        public Vector3 position;

        public Transform parent
        {
            get { return padre; }
            set
            {
                if (padre != null)
                {
                    padre.hijos.Remove(this);
                }
                padre = value;
                if (padre != null)
                {
                    padre.hijos.Add(this);
                }
            }
        }

        public Transform GetChild(int indice)
        {
            return hijos[indice];
        }
    }

    public class MonoBehaviour : Component
    {
        private bool despierto;
        internal bool iniciado;

        public void StartCoroutine(IEnumerator rutina)
        {
            Corrutina corrutina = new Corrutina { rutina = rutina };
            if (corrutina.Avanza())
            {
                Motor.corrutinas.Add(corrutina);
            }
        }

        internal void Despierta()
        {
            if (!despierto)
            {
                despierto = true;
                Llama("Awake");
            }
        }

        //Unity llama por su nombre a los mensajes Awake, Start y Update, aunque sean privados
        internal void Llama(string mensaje)
        {
            MethodInfo metodo = GetType().GetMethod(mensaje, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (metodo != null)
            {
                // The returned value is discarded, so a Start written as an IEnumerator never runs
                // its body, unlike Unity, which runs it as a coroutine.
                metodo.Invoke(this, null);
            }
        }
    }

    public class SkinnedMeshRenderer : Component
    {
        public bool enabled = true;
    }

    public class AudioSource : Component
    {
        /// <summary>
        /// Stays true after Play until Stop is called, unlike Unity, where it turns false once the
        /// clip finishes.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("[sound] " + name);
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    //Arte en blanco: un sprite solo tiene su nombre
    public class Sprite : Object
    {
        public Sprite(string nombre)
        {
            name = nombre;
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            a = 1;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            float dx = a.x - b.x;
            float dy = a.y - b.y;
            float dz = a.z - b.z;
            return (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }

        public static Vector3 MoveTowards(Vector3 actual, Vector3 destino, float maximo)
        {
            float distancia = Distance(actual, destino);
            if (distancia <= maximo || distancia == 0)
            {
                return destino;
            }
            float f = maximo / distancia;
            return new Vector3(actual.x + (destino.x - actual.x) * f, actual.y + (destino.y - actual.y) * f, actual.z + (destino.z - actual.z) * f);
        }

        //Como en Unity, la igualdad admite un error minimo
        public static bool operator ==(Vector3 a, Vector3 b)
        {
            return Distance(a, b) < 1e-5f;
        }

        public static bool operator !=(Vector3 a, Vector3 b)
        {
            return !(a == b);
        }

        public override bool Equals(object otro)
        {
            return otro is Vector3 && this == (Vector3)otro;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(x, y, z);
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
        internal static double tiempo;
    }

    public class WaitForSeconds
    {
        internal float segundos;

        public WaitForSeconds(float segundos)
        {
            this.segundos = segundos;
        }
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        internal static HashSet<KeyCode> soltadas = new HashSet<KeyCode>();

        public static bool GetKeyUp(KeyCode tecla)
        {
            return soltadas.Contains(tecla);
        }

        //El anfitrion suelta una tecla durante el siguiente fotograma
        public static void Suelta(KeyCode tecla)
        {
            soltadas.Add(tecla);
        }
    }

    //Guardado en un fichero de texto clave=valor: PLAYERPREFS o playerprefs.txt en el directorio de trabajo
    public static class PlayerPrefs
    {
        private static string Fichero()
        {
            return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";
        }

        private static Dictionary<string, string> Lee()
        {
            if (!File.Exists(Fichero()))
            {
                return new Dictionary<string, string>();
            }
            return File.ReadAllLines(Fichero()).Where(l => l.Contains('=')).ToDictionary(l => l.Split('=', 2)[0], l => l.Split('=', 2)[1]);
        }

        public static int GetInt(string clave, int defecto)
        {
            string valor;
            return Lee().TryGetValue(clave, out valor) ? int.Parse(valor) : defecto;
        }

        public static void SetInt(string clave, int valor)
        {
            Dictionary<string, string> datos = Lee();
            datos[clave] = valor.ToString();
            // Every SetInt rewrites the file at once, unlike Unity, which keeps values in memory
            // until Save or quit.
            File.WriteAllLines(Fichero(), datos.Select(d => d.Key + "=" + d.Value));
        }
    }

    //Como un reproductor compilado, el registro va a player.log en el directorio de trabajo
    public static class Debug
    {
        public static void Log(object mensaje)
        {
            File.AppendAllText("player.log", mensaje + Environment.NewLine);
        }
    }

    public static class Random
    {
        private static System.Random azar = new System.Random();

        //El maximo queda fuera, como en Unity
        public static int Range(int minimo, int maximo)
        {
            return azar.Next(minimo, maximo);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    internal class Corrutina
    {
        internal IEnumerator rutina;
        internal double hasta;
        internal int fotograma;

        //Corre hasta el siguiente yield; devuelve false cuando la corrutina termina
        internal bool Avanza()
        {
            if (!rutina.MoveNext())
            {
                return false;
            }
            WaitForSeconds espera = rutina.Current as WaitForSeconds;
            hasta = Time.tiempo + (espera != null ? espera.segundos : 0);
            fotograma = Motor.fotogramas;
            return true;
        }
    }

    //El bucle del reproductor: el anfitrion (example/ o las pruebas) lo hace correr
    public static class Motor
    {
        public const double paso = 1.0 / 60;
        internal static List<GameObject> objetos = new List<GameObject>();
        internal static List<MonoBehaviour> comportamientos = new List<MonoBehaviour>();
        internal static List<Corrutina> corrutinas = new List<Corrutina>();
        internal static int fotogramas;

        //Vacia la escena, como al abrir el juego de nuevo
        public static void Vacia()
        {
            objetos.Clear();
            comportamientos.Clear();
            corrutinas.Clear();
            Input.soltadas.Clear();
            Time.tiempo = 0;
            Time.timeScale = 1;
            fotogramas = 0;
        }

        public static void Fotograma()
        {
            fotogramas++;
            Time.deltaTime = (float)paso * Time.timeScale;
            Time.tiempo += Time.deltaTime;
            foreach (MonoBehaviour comportamiento in comportamientos.ToList())
            {
                if (comportamiento.gameObject.activeInHierarchy)
                {
                    comportamiento.Despierta();
                    if (!comportamiento.iniciado)
                    {
                        comportamiento.iniciado = true;
                        comportamiento.Llama("Start");
                    }
                    comportamiento.Llama("Update");
                }
            }
            //Una corrutina se reanuda en un fotograma posterior al de su yield, cuando su espera ha acabado
            foreach (Corrutina corrutina in corrutinas.ToList())
            {
                if (corrutina.fotograma < fotogramas && Time.tiempo + 1e-4 >= corrutina.hasta && !corrutina.Avanza())
                {
                    corrutinas.Remove(corrutina);
                }
            }
            Input.soltadas.Clear();
        }

        public static void Corre(float segundos)
        {
            for (int i = 0; i < Math.Round(segundos / paso); i++)
            {
                Fotograma();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Text : Component
    {
        public string text = "";
        public Color color;
    }
}
