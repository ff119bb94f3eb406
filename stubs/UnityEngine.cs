// Stand-in for Unity's engine: objects, components, behaviours, messages and the value types the game uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color black => new Color(0f, 0f, 0f, 1f);
        public static Color clear => new Color(0f, 0f, 0f, 0f);
        public static Color red => new Color(1f, 0f, 0f, 1f);
        public static Color white => new Color(1f, 1f, 1f, 1f);
    }

    public struct Vector2Int
    {
        public int x, y;
        public Vector2Int(int x, int y) { this.x = x; this.y = y; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public override string ToString() => $"(x:{x:F2}, y:{y:F2}, width:{width:F2}, height:{height:F2})";
    }

    public class Object
    {
        internal bool destroyed;
        public string name { get; set; }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = !x, yNull = !y;
            return xNull || yNull ? xNull && yNull : ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) => Engine.objects.FirstOrDefault(type.IsInstanceOfType);

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? ((Component)target).gameObject).dontDestroy = true;
        }

        /// <summary>
        /// Unlike Unity, which waits until the current frame's updates are done, this stub destroys
        /// at once, calling OnDestroy before it returns.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
                foreach (Component c in go.components.ToArray()) Destroy(c);
            else if (obj is Component component)
            {
                if (component is MonoBehaviour b) Engine.Call(b, "OnDestroy");
                component.gameObject.components.Remove(component);
            }
            obj.destroyed = true;
            Engine.objects.Remove(obj);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Scene scene = SceneManager.Target;
        internal bool dontDestroy;

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T), true);
            component.gameObject = this;
            components.Add(component);
            Engine.objects.Add(component);
            if (component is MonoBehaviour b) Engine.Call(b, "Awake");
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>
        /// Unlike Unity, the whole coroutine runs to its end inside this call: nested enumerators
        /// are stepped in place, and any other yielded value resumes at once instead of waiting a
        /// frame.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            var stack = new Stack<IEnumerator>();
            stack.Push(routine);
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                if (!top.MoveNext()) stack.Pop();
                else if (top.Current is IEnumerator inner) stack.Push(inner);
            }
        }
    }

    public static class Engine
    {
        internal static readonly List<Object> objects = new List<Object>();
        public static bool QuitRequested { get; internal set; }

        public static void Frame()
        {
            MonoBehaviour[] live = objects.OfType<MonoBehaviour>().ToArray();
            foreach (MonoBehaviour b in live)
                if (b && b.enabled && !b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            foreach (MonoBehaviour b in live)
                if (b && b.enabled && b.started) Call(b, "Update");
        }

        public static void Send(string message)
        {
            foreach (MonoBehaviour b in objects.OfType<MonoBehaviour>().ToArray())
                if (b) Call(b, message);
        }

        public static void Reset()
        {
            foreach (GameObject go in objects.OfType<GameObject>().ToArray()) Object.Destroy(go);
            objects.Clear();
            SceneManager.Forget();
            QuitRequested = false;
        }

        internal static void Call(MonoBehaviour b, string message)
        {
            for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m == null) continue;
                if (m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null) is IEnumerator routine) b.StartCoroutine(routine);
                return;
            }
        }
    }

    public class AsyncOperation
    {
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Random
    {
        private static System.Random random = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) => maxExclusive <= minInclusive ? minInclusive : random.Next(minInclusive, maxExclusive);
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
    }

    public static class Mathf
    {
        public static int Max(int a, int b) => Math.Max(a, b);
        public static float Max(float a, float b) => Math.Max(a, b);
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed portrait size in this stub, unlike Unity, which reports the real screen.
        /// </summary>
        public static int width => 720;
        public static int height => 1280;
        public static Rect safeArea => new Rect(0f, 0f, width, height);
    }

    public class Camera : Behaviour
    {
    }

    public class Shader : Object
    {
        /// <summary>
        /// Gives a new shader for any name, where Unity returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader();
    }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
        /// <summary>
        /// The shader argument is ignored in this stub.
        /// </summary>
        public Material(Shader shader) { }
    }

    public class Renderer : Component
    {
        public Material material { get; set; }
    }

    public static class Application
    {
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "Assets", "StreamingAssets");
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
                return string.IsNullOrEmpty(dir) ? Path.Combine(AppContext.BaseDirectory, "save") : dir;
            }
        }
        public static int targetFrameRate { get; set; }
        /// <summary>
        /// Prints the URL instead of opening it as Unity does, and Quit below only raises a flag
        /// for the host to read.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
        public static void Quit() => Engine.QuitRequested = true;
    }

    public class WWW
    {
        public string url { get; }
        public WWW(string url) { this.url = url; }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Only flips isPlaying: no clip plays, and unlike Unity the flag never turns false on its
        /// own.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpaceAttribute : Attribute
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
    }

    public abstract class UnityEvent<T0, T1>
    {
    }

    public abstract class UnityEvent<T0, T1, T2>
    {
    }
}
