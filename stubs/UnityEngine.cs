// Stand-in for the Unity engine: only the members that src/ calls, so that its scripts run without Unity.
// Stand-in-only: Player (the engine's frame loop), Resources.Add (the editor's asset database)
// and a settable Application.platform (the device).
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

        public static Object Instantiate(Object original)
        {
            // This stub copies only GameObjects and only their public fields, by reference, so a
            // public list stays shared with the source; Unity copies serialized fields, private
            // ones included.
            var source = (GameObject)original;
            var clone = new GameObject(source.name + "(Clone)", source.components.Select(c => c.GetType()).ToArray());
            for (int i = 0; i < source.components.Count; i++)
                foreach (var field in source.components[i].GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    field.SetValue(clone.components[i], field.GetValue(source.components[i]));
            return clone;
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; private set; }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            scene.Add(this);
            transform = (Transform)AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            foreach (var type in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
                AddComponent(type);
        }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (activeSelf && component is MonoBehaviour behaviour)
                behaviour.Enable();
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Here children are not affected, unlike Unity, where an inactive parent stops its whole
        /// hierarchy.
        /// </summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;
            activeSelf = value;
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                if (value)
                    behaviour.Enable();
                else
                {
                    behaviour.routines.Clear();
                    behaviour.Send("OnDisable");
                }
            }
        }

        /// <summary>
        /// A missing receiver is silent here, while Unity's default logs an error.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
                behaviour.Send(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting enabled to false here runs no OnDisable and pauses coroutines, while Unity calls
        /// OnDisable and lets coroutines go on.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal List<KeyValuePair<IEnumerator, double>> routines = new List<KeyValuePair<IEnumerator, double>>();
        bool awoken, started;

        internal void Send(string message, params object[] args)
        {
            var method = GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            try
            {
                method?.Invoke(this, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }

        internal void Enable()
        {
            if (!awoken)
            {
                awoken = true;
                Send("Awake");
            }
            Send("OnEnable");
        }

        internal void Frame()
        {
            if (!gameObject.activeSelf || !enabled)
                return;
            if (!started)
            {
                started = true;
                Send("Start");
            }
            Send("Update");
            foreach (var routine in routines.ToList())
                if (Player.time >= routine.Value && routines.Remove(routine))
                    Resume(routine.Key);
        }

        /// <summary>
        /// This stub starts the routine even on an inactive object and returns nothing, while Unity
        /// refuses there and returns a Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Resume(routine);
        }

        void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                // Any yield other than WaitForSeconds, nested routines included, waits just one
                // frame.
                var wait = routine.Current as WaitForSeconds;
                routines.Add(new KeyValuePair<IEnumerator, double>(routine, Player.time + (wait != null ? wait.seconds : 1e-9)));
            }
        }

        public void StopAllCoroutines()
        {
            routines.Clear();
        }
    }

    public static class Player
    {
        internal static double time;

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            foreach (var gameObject in GameObject.scene.ToList())
                foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
                    behaviour.Frame();
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 60); i++)
                Frame(1f / 60);
        }
    }

    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        /// <summary>
        /// The angles are stored as set, so 540 reads back as 540, while Unity keeps a rotation and
        /// reads back 180.
        /// </summary>
        public Vector3 eulerAngles;
        public Transform parent;

        /// <summary>
        /// worldPositionStays is ignored and nothing is recalculated.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            this.parent = parent;
        }
    }

    /// <summary>
    /// Here rect is always sizeDelta at the origin, while in Unity its size equals sizeDelta only
    /// when the anchors meet.
    /// </summary>
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
        public Rect rect { get { return new Rect(0, 0, sizeDelta.x, sizeDelta.y); } }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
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
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public class Sprite : Object { }
    public class AudioSource : Behaviour { }
    public class Collider2D : Behaviour { }
    public class Collision2D { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }

    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, IPhonePlayer, LinuxPlayer }

    public static class Application
    {
        public static int targetFrameRate;
        public static RuntimePlatform platform = OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer
            : OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : RuntimePlatform.LinuxPlayer;
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    /// <summary>
    /// Values are kept in memory for the process only, and Save does nothing.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values = new Dictionary<string, int>();

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void Save() { }
    }

    public static class Resources
    {
        static Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path) { return assets.GetValueOrDefault(path); }
        public static void Add(string path, Object asset) { assets[path] = asset; }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Text : Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    // Empty: ChoosedPool.cs names the namespace and uses none of it.
    class Empty { }
}
