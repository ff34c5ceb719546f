// Stand-in for the Unity engine: not the engine, only the members this game's scripts call, so
// that they build and run outside Unity. Engine.PlayFrames is the stand-in's own call that plays
// the engine's frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Unlike Unity, whose bool test also turns false for a destroyed object, this one checks
        /// only for null, so an object passed to Destroy still tests true.
        /// </summary>
        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null);
        }

        /// <summary>
        /// Copies a GameObject with its children and components; fields of the copies that pointed
        /// into the original point to the matching copies. Runs the copies' Awake.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = (original as GameObject).CopyTree(copies);
            // The rotation argument is ignored here, while Unity applies it to the copy.
            copy.transform.position = position;

            List<Component> components = copies.Values.OfType<Component>().ToList();
            foreach (Component component in components)
            {
                for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(component) is Object value && copies.TryGetValue(value, out Object target))
                        {
                            field.SetValue(component, target);
                        }
                    }
                }
            }
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>())
            {
                behaviour.SendMessage("Awake");
            }
            return copy as T;
        }

        /// <summary>Takes a GameObject out of the scene: it leaves its parent with its children.</summary>
        public static void Destroy(Object obj)
        {
            (obj as GameObject).transform.parent = null;
        }
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();

        public bool activeSelf { get; private set; } = true;

        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new Transform());
        }

        public void SetActive(bool value)
        {
            // Only the flag changes here; Unity would also run OnEnable or OnDisable, and Awake on
            // the first activation.
            activeSelf = value;
        }

        /// <summary>Adds the component and runs its Awake, as the engine does.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            // Awake runs here even when the GameObject is inactive, where Unity waits until the
            // object becomes active.
            T component = Attach(new T());
            (component as MonoBehaviour)?.SendMessage("Awake");
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        private T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Engine.NotStarted.Add(behaviour);
            }
            return component;
        }

        internal GameObject CopyTree(Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(name) { activeSelf = activeSelf };
            copies[this] = copy;
            copies[transform] = copy.transform;
            copy.transform.localScale = transform.localScale;
            copy.transform.position = transform.position;

            foreach (Component component in components.Where(c => !(c is Transform)))
            {
                copies[component] = copy.Attach(component.Clone());
            }
            foreach (Transform child in transform)
            {
                child.gameObject.CopyTree(copies).transform.parent = copy.transform;
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component Clone()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine up to its first yield; Engine.PlayFrames resumes it.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(this, routine);
        }

        public void StopAllCoroutines()
        {
            Engine.Coroutines.RemoveAll(c => c.Owner == this);
        }

        internal void SendMessage(string methodName)
        {
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(this, null);
        }
    }

    public class Transform : Component, IEnumerable
    {
        private readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 localScale = Vector3.one;
        public Vector3 position;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
            }
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }
    }

    /// <summary>The stand-in's own frame loop: Start once, then coroutines as time passes.</summary>
    public static class Engine
    {
        internal class Coroutine
        {
            public MonoBehaviour Owner;
            public IEnumerator Routine;
            public float ResumeAt;
        }

        internal static readonly List<MonoBehaviour> NotStarted = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        private static float time;

        /// <summary>
        /// Calls Start on components that have not started, then advances time by the given seconds
        /// and resumes the coroutines whose wait has passed.
        /// </summary>
        public static void PlayFrames(float seconds)
        {
            List<MonoBehaviour> starting = NotStarted.ToList();
            NotStarted.Clear();
            foreach (MonoBehaviour behaviour in starting)
            {
                // Start runs here for every new behaviour, whether or not it is enabled or its
                // object is active; Unity calls it only for enabled components on active objects.
                behaviour.SendMessage("Start");
            }

            time += seconds;
            foreach (Coroutine due in Coroutines.Where(c => c.ResumeAt <= time).ToList())
            {
                if (Coroutines.Remove(due))
                {
                    Resume(due.Owner, due.Routine);
                }
            }
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                // The wait counts in Engine time, which ignores Time.timeScale; Unity's
                // WaitForSeconds uses scaled time, so it would not elapse at a time scale of 0.
                float wait = routine.Current is WaitForSeconds w ? w.seconds : 0f;
                Coroutines.Add(new Coroutine { Owner = owner, Routine = routine, ResumeAt = time + wait });
            }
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

        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 one => new Vector3(1f, 1f, 1f);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }
    }

    /// <summary>Saved preferences, kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void SetString(string key, string value) => values[key] = value;
        public static void SetInt(string key, int value) => values[key] = value;
        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void DeleteAll() => values.Clear();
    }

    public static class Time
    {
        public static float timeScale = 1f;
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            Console.WriteLine("Application.OpenURL: " + url);
        }
    }

    public class AudioSource : Behaviour
    {
        /// <summary>No sound device here: prints the name of what it plays.</summary>
        public void Play()
        {
            Console.WriteLine("AudioSource plays " + gameObject.name);
        }
    }
}
