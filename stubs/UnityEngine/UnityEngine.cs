// Stand-in for the Unity engine, which can't be had here: the objects, components and services that
// the game's scripts and its scene call, doing their work in plain .NET. PlayerLoop.cs runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>Copies a whole hierarchy with its field values; links inside it point to the copy,
        /// and each event gets a listener list of its own.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            // Only a GameObject can be copied here; a component passed as original is not handled,
            // while Unity clones its object and returns the copied component. Every field is
            // cloned, private ones included, while Unity carries over only serialized fields.
            Dictionary<object, object> copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject clone = Copy(original as GameObject, copies);
            foreach (Component c in copies.Values.OfType<Component>().Where(c => !(c is Transform)))
            {
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = f.GetValue(c);
                        if (value != null && copies.ContainsKey(value))
                        {
                            f.SetValue(c, copies[value]);
                        }
                        else if (value is UnityEventBase)
                        {
                            f.SetValue(c, Activator.CreateInstance(value.GetType()));
                        }
                    }
                }
                if (c is MonoBehaviour m)
                {
                    m.awoken = m.started = false;
                }
            }
            clone.name = original.name + "(Clone)";
            clone.transform.SetParent(parent);
            return clone as T;
        }

        static GameObject Copy(GameObject original, Dictionary<object, object> copies)
        {
            GameObject clone = new GameObject(original.name) { activeSelf = original.activeSelf };
            copies[original] = clone;
            copies[original.transform] = clone.transform;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                Component copy = (Component)c.MemberwiseClone();
                copy.gameObject = clone;
                clone.components.Add(copy);
                copies[c] = copy;
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, copies).transform.SetParent(clone.transform);
            }
            return clone;
        }

        public static void Destroy(Object obj)
        {
            // Destroy takes effect at once, while Unity destroys after the current update loop. A
            // destroyed component stays in its object's list, so GetComponent still returns it and
            // its Update still runs, unlike Unity.
            obj.destroyed = true;
            (obj as GameObject)?.transform.SetParent(null);
        }

        public static void Destroy(Object obj, float t)
        {
            PlayerLoop.current.Later(obj, t);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>The engine's own work when the object becomes active, and once a frame.</summary>
        internal virtual void Activated() { }
        internal virtual void Tick() { }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine)
        {
            PlayerLoop.current.Resume(this, routine);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            // Activation runs only the engine's own Activated hooks. Scripts get no OnEnable, and
            // their Awake waits for the next frame, while Unity calls both at once.
            if (!was && activeInHierarchy)
            {
                Enable(this);
            }
        }

        static void Enable(GameObject go)
        {
            if (go.activeSelf)
            {
                foreach (Behaviour b in go.components.OfType<Behaviour>())
                {
                    b.Activated();
                }
                foreach (Transform child in go.transform.children)
                {
                    Enable(child.gameObject);
                }
            }
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 position;
        public Transform parent { get; private set; }

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }

        public Transform Find(string n)
        {
            // Only a direct child's name is matched; Unity's Find also takes a path such as a/b.
            return children.FirstOrDefault(t => t.gameObject.name == n);
        }

        public void Translate(Vector3 v)
        {
            position = new Vector3(position.x + v.x, position.y + v.y, position.z + v.z);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up => new Vector3(0, 1, 0);

        public static Vector3 operator *(Vector3 v, float d)
        {
            return new Vector3(v.x * d, v.y * d, v.z * d);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            a = 1;
        }

        public static Color green => new Color(0, 1, 0);
        public static Color white => new Color(1, 1, 1);
        public static Color red => new Color(1, 0, 0);
        public static Color black => new Color(0, 0, 0);

        public override string ToString()
        {
            // Four colors print by name and others as (r, g, b), unlike Unity's RGBA form.
            return Equals(green) ? "green" : Equals(white) ? "white" : Equals(red) ? "red" : Equals(black) ? "black" : "(" + r + ", " + g + ", " + b + ")";
        }
    }

    public class Sprite : Object
    {
    }

    /// <summary>Plays no sound: it prints a line with its object's name and its volume.</summary>
    public class AudioSource : Behaviour
    {
        public float volume = 1;

        public void Play()
        {
            Console.WriteLine("♪ " + gameObject.name + " " + volume);
        }
    }

    /// <summary>Plays an attack clip: starts over each time its object is activated, and calls each
    /// event's method on that object's scripts once its time has passed.</summary>
    public class Animator : Behaviour
    {
        public List<AnimationEvent> events = new List<AnimationEvent>();
        float time;
        int next, runs;

        internal override void Activated()
        {
            time = 0;
            next = 0;
            runs++;
        }

        internal override void Tick()
        {
            time += Time.deltaTime;
            int run = runs;
            while (run == runs && next < events.Count && events[next].time <= time && gameObject.activeInHierarchy)
            {
                string method = events[next++].functionName;
                foreach (MonoBehaviour m in gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    PlayerLoop.Call(m, method);
                }
            }
        }
    }

    public class AnimationEvent
    {
        public string functionName;
        public float time;
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float deltaTime => 0.02f;
        internal static double now;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public enum KeyCode
    {
        None,
        A
    }

    public static class Input
    {
        internal static KeyCode pressed;

        public static bool GetKeyDown(KeyCode key)
        {
            return pressed == key;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>Keeps its keys in a JSON file (path), read at first use and written by Save.</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Keys live in a JSON file in the working directory rather than Unity's platform storage,
        /// and the path property has no Unity counterpart.
        /// </summary>
        static string file = "PlayerPrefs.json";
        static Dictionary<string, string> keys;

        public static string path
        {
            get { return file; }
            set { file = value; keys = null; }
        }

        static Dictionary<string, string> Keys => keys ??= File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();

        public static bool HasKey(string key) => Keys.ContainsKey(key);
        public static int GetInt(string key) => Keys.TryGetValue(key, out string v) ? int.Parse(v) : 0;
        public static float GetFloat(string key) => Keys.TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : 0;
        public static string GetString(string key) => Keys.TryGetValue(key, out string v) ? v : "";
        public static void SetInt(string key, int value) => Keys[key] = value.ToString(CultureInfo.InvariantCulture);
        public static void SetFloat(string key, float value) => Keys[key] = value.ToString(CultureInfo.InvariantCulture);
        public static void SetString(string key, string value) => Keys[key] = value;
        public static void DeleteAll() => Keys.Clear();
        public static void Save() => File.WriteAllText(file, JsonSerializer.Serialize(Keys));
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToList())
            {
                call();
            }
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => listeners.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToList())
            {
                call(arg0);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.black;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
        public bool interactable = true;
    }

    public class Toggle : Behaviour
    {
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        bool on;

        public bool isOn
        {
            get { return on; }
            set
            {
                if (on != value)
                {
                    on = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    public class Slider : Behaviour
    {
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        float v;

        public float value
        {
            get { return v; }
            set
            {
                // Any value is stored unclamped, while Unity's Slider keeps value between minValue
                // and maxValue, 0 to 1 by default.
                if (v != value)
                {
                    v = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    /// <summary>Its text component shows the text.</summary>
    public class InputField : Behaviour
    {
        public Text textComponent;
        public bool interactable = true;
        string t = "";

        public string text
        {
            get { return t; }
            set
            {
                // Setting text raises no change event, unlike Unity's InputField, which has
                // onValueChanged.
                t = value;
                textComponent.text = value;
            }
        }
    }
}
