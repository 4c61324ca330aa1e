// Stand-in for the Unity engine: only the members that src/ and the example host call. It draws
// nothing; Motore is the player loop, with simulated time and scenes registered by name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Motore
    {
        static readonly Dictionary<string, Action> scene = new();
        static readonly List<GameObject> daDistruggere = new();
        internal static string prossima;
        public static List<GameObject> Oggetti = new();
        public static string Scena;

        public static void Registra(string nome, Action costruisci) => scene[nome] = costruisci;

        public static void Carica(string nome)
        {
            Scena = nome;
            Oggetti = new();
            scene[nome]();
        }

        public static void Frame(float passo)
        {
            Time.deltaTime = passo;
            Time.time += passo;
            foreach (var go in Oggetti.ToList())
                foreach (var mb in go.componenti.OfType<MonoBehaviour>().ToList())
                    if (go.activeInHierarchy)
                        mb.Esegui();
            foreach (var go in daDistruggere)
            {
                Oggetti.Remove(go);
                go.transform.parent?.figli.Remove(go.transform);
            }
            daDistruggere.Clear();
            if (prossima != null)
                Carica(prossima);
            prossima = null;
        }

        internal static void Distruggi(GameObject go) => daDistruggere.Add(go);
    }

    public class Object
    {
        public string name;

        /// <summary>
        /// Unlike Unity, which clones the whole hierarchy, this copy gets no children, and each
        /// component is a shallow memberwise copy of the original's fields.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            var copia = new GameObject(original.name) { activeSelf = original.activeSelf };
            copia.componenti = original.componenti.Select(c => c.Copia(copia)).ToList();
            copia.transform = copia.GetComponent<Transform>();
            copia.transform.figli = new();
            return copia;
        }

        /// <summary>
        /// Removal waits until the end of Frame; unlike Unity, only this object leaves Oggetti, and
        /// its children stay.
        /// </summary>
        public static void Destroy(GameObject obj) => Motore.Distruggi(obj);

        public static T FindObjectOfType<T>() where T : Component =>
            Motore.Oggetti.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    public class GameObject : Object
    {
        internal List<Component> componenti = new();
        public Transform transform;
        public bool activeSelf = true;

        // Every object of this UI-only game has a RectTransform, and a new one joins the current scene.
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<RectTransform>();
            Motore.Oggetti.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            componenti.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component => componenti.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        internal Component Copia(GameObject go)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = go;
            return c;
        }
    }

    public class MonoBehaviour : Component
    {
        bool avviato;

        // As Unity does, the private Start runs once before the first Update.
        internal void Esegui()
        {
            // Only Start and Update are looked up by name; unlike Unity, Awake, OnEnable and other
            // messages are never called.
            if (!avviato)
                Chiama("Start");
            avviato = true;
            Chiama("Update");
        }

        void Chiama(string metodo) =>
            GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        Vector3 destra = Vector3.right, su = Vector3.up, avanti = Vector3.forward;
        internal Transform parent;
        internal List<Transform> figli = new();

        Vector3 Locale(Vector3 v) => destra * v.x + su * v.y + avanti * v.z;

        // Moves along the object's own axes, as turned (Space.Self).
        public void Translate(Vector3 translation) => localPosition += Locale(translation);

        // Turns the object by angle degrees about its own axis (Rodrigues' rotation formula).
        public void Rotate(Vector3 axis, float angle)
        {
            Vector3 k = Locale(axis);
            float rad = angle * MathF.PI / 180, cos = MathF.Cos(rad), sin = MathF.Sin(rad);
            Vector3 Ruota(Vector3 v) => v * cos + new Vector3(k.y * v.z - k.z * v.y, k.z * v.x - k.x * v.z, k.x * v.y - k.y * v.x) * sin
                + k * ((k.x * v.x + k.y * v.y + k.z * v.z) * (1 - cos));
            destra = Ruota(destra);
            su = Ruota(su);
            avanti = Ruota(avanti);
        }

        /// <summary>
        /// worldPositionStays is ignored and localPosition is kept as it is; unlike Unity, a null
        /// parent throws here instead of moving the object to the root.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            this.parent?.figli.Remove(this);
            this.parent = parent;
            parent.figli.Add(this);
        }

        public Transform GetChild(int index) => figli[index];
    }

    public class RectTransform : Transform { }

    public class Canvas : Component { }

    public class Sprite : Object { }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 up => new(0, 1);
        public static Vector2 down => new(0, -1);
        public static Vector2 left => new(-1, 0);
        public static Vector2 right => new(1, 0);
        public static Vector2 operator *(Vector2 v, float f) => new(v.x * f, v.y * f);
        public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 up => new(0, 1, 0);
        public static Vector3 forward => new(0, 0, 1);
        public static Vector3 right => new(1, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 v, float f) => new(v.x * f, v.y * f, v.z * f);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        static readonly System.Random caso = new();
        public static int Range(int min, int max) => caso.Next(min, max);
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 800 by 600, whereas Unity reports the real window or screen size.
        /// </summary>
        public static int width => 800;
        public static int height => 600;
    }

    public static class PlayerPrefs
    {
        // The host sets where the prefs file lives; one "key<TAB>value" line per key.
        public static string percorso = "PlayerPrefs.txt";

        static Dictionary<string, string> Leggi() => File.Exists(percorso)
            ? File.ReadAllLines(percorso).Select(r => r.Split('\t', 2)).ToDictionary(p => p[0], p => p[1])
            : new();

        public static string GetString(string key) => Leggi().GetValueOrDefault(key, "");

        public static void SetString(string key, string value)
        {
            var prefs = Leggi();
            prefs[key] = value;
            File.WriteAllLines(percorso, prefs.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public static class Application
    {
        public static void LoadLevel(string name) => Motore.prossima = name;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
        public Color color = new(1, 1, 1, 1);
    }

    public class Image : Component
    {
        public Sprite overrideSprite;
        public Color color = new(1, 1, 1, 1);
    }
}
