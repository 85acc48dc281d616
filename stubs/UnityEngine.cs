// Stand-in for the Unity engine (namespace UnityEngine), which no package registry serves. It holds
// only the members that the game calls, doing their work in memory: a scene of GameObjects with
// components, coroutines, PlayerPrefs kept in a file, and a clock that Engine (Engine.cs), the
// player loop of this stand-in, moves. There is no renderer, no sound device and no browser.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        private string m_Name;
        internal bool m_Destroyed;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        // Unity destroys at the end of the frame; here it happens at once.
        public static void Destroy(Object _obj)
        {
            if (_obj != null)
                _obj.OnDestroyed();
        }

        internal virtual void OnDestroyed()
        {
            m_Destroyed = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] found = FindObjectsOfType<T>();
            return found.Length > 0 ? found[0] : null;
        }

        /// <summary>
        /// Only components are searched here, so asking for GameObject finds nothing, unlike Unity,
        /// which also returns active GameObjects.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (GameObject go in Engine.s_Objects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.m_Components)
                        if (c is T t)
                            found.Add(t);
            return found.ToArray();
        }

        // As in Unity, a destroyed object equals null.
        public static bool operator ==(Object _a, Object _b)
        {
            bool aNull = ReferenceEquals(_a, null) || _a.m_Destroyed;
            bool bNull = ReferenceEquals(_b, null) || _b.m_Destroyed;
            return (aNull || bNull) ? aNull && bNull : ReferenceEquals(_a, _b);
        }

        public static bool operator !=(Object _a, Object _b) { return !(_a == _b); }
        public override bool Equals(object _other) { return this == (_other as Object); }
        public override int GetHashCode() { return base.GetHashCode(); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        private bool m_Active = true;

        public Transform transform { get; private set; }

        public GameObject(string _name)
        {
            name = _name;
            transform = new Transform();
            Attach(transform);
            Engine.s_Objects.Add(this);
        }

        public bool activeSelf { get { return m_Active; } }
        public bool activeInHierarchy { get { return m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        /// <summary>
        /// Only the flag changes here; Unity also sends OnEnable or OnDisable to the object's
        /// behaviours.
        /// </summary>
        public void SetActive(bool _value) { m_Active = _value; }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in m_Components)
                if (c is T t)
                    return t;
            return null;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        // A MonoBehaviour gets a blank prefab: its serialized GameObject and Component fields that
        // are still null are filled with new children named after the field, then Awake runs.
        public Component AddComponent(Type _type)
        {
            var component = (Component)Activator.CreateInstance(_type);
            Attach(component);
            if (component is MonoBehaviour behaviour)
            {
                FillFields(behaviour);
                // Awake runs here even on an inactive object and no OnEnable follows, unlike
                // Unity, which waits for activation and then calls OnEnable.
                Engine.Call(behaviour, "Awake");
            }
            return component;
        }

        private void Attach(Component _component)
        {
            _component.gameObject = this;
            m_Components.Add(_component);
        }

        private void FillFields(MonoBehaviour _behaviour)
        {
            for (Type type = _behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!field.IsPublic && field.GetCustomAttribute<SerializeField>() == null)
                        continue;
                    if (field.GetValue(_behaviour) is Array slots && IsPart(field.FieldType.GetElementType()))
                    {
                        for (int i = 0; i < slots.Length; i++)
                            if (slots.GetValue(i) == null)
                                slots.SetValue(NewPart(field.Name + i, field.FieldType.GetElementType()), i);
                    }
                    else if (IsPart(field.FieldType) && field.GetValue(_behaviour) == null)
                        field.SetValue(_behaviour, NewPart(field.Name, field.FieldType));
                }
        }

        private static bool IsPart(Type _type)
        {
            return _type == typeof(GameObject) || typeof(Component).IsAssignableFrom(_type);
        }

        private object NewPart(string _name, Type _type)
        {
            var child = new GameObject(_name);
            child.transform.parent = transform;
            return _type == typeof(GameObject) ? child : child.AddComponent(_type);
        }

        // Calls the method, public or not, on every MonoBehaviour of this object.
        public void SendMessage(string _method, object _value = null)
        {
            // A behaviour without the method is skipped silently, unlike Unity, whose default logs
            // an error when no component receives the message.
            foreach (Component c in m_Components.ToArray())
                if (c is MonoBehaviour behaviour)
                    Engine.Call(behaviour, _method, _value);
        }

        // An active object by name, newest first; "a/b" goes down the hierarchy.
        public static GameObject Find(string _name)
        {
            string[] path = _name.Split('/', 2);
            for (int i = Engine.s_Objects.Count - 1; i >= 0; i--)
            {
                GameObject go = Engine.s_Objects[i];
                if (go.name != path[0] || !go.activeInHierarchy)
                    continue;
                Transform found = path.Length > 1 ? go.transform.Find(path[1]) : go.transform;
                if (found != null && found.gameObject.activeInHierarchy)
                    return found.gameObject;
            }
            return null;
        }

        internal override void OnDestroyed()
        {
            base.OnDestroyed();
            foreach (Transform child in transform)
                child.gameObject.OnDestroyed();
            foreach (Component c in m_Components)
            {
                c.m_Destroyed = true;
                // No OnDestroy message is sent here, unlike Unity, which calls OnDestroy on each
                // behaviour.
                if (c is MonoBehaviour behaviour)
                    behaviour.StopAllCoroutines();
            }
            transform.parent = null;
            Engine.s_Objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
    }

    public class Transform : Component, IEnumerable
    {
        private Transform m_Parent;
        private readonly List<Transform> m_Children = new List<Transform>();

        public Vector3 localPosition { get; set; }

        public Transform parent
        {
            get { return m_Parent; }
            set
            {
                if (m_Parent != null)
                    m_Parent.m_Children.Remove(this);
                // The local position is kept, so the world position moves, unlike Unity, where
                // setting parent keeps the world position.
                m_Parent = value;
                if (value != null)
                    value.m_Children.Add(this);
            }
        }

        public Vector3 position
        {
            // Only offsets are summed here; Unity also applies the parents' rotation and scale.
            get { return m_Parent == null ? localPosition : m_Parent.position + localPosition; }
            set { localPosition = m_Parent == null ? value : value - m_Parent.position; }
        }

        // A child by name; "a/b" goes down the hierarchy.
        public Transform Find(string _name)
        {
            string[] path = _name.Split('/', 2);
            foreach (Transform child in m_Children)
                if (child.name == path[0])
                    return path.Length > 1 ? child.Find(path[1]) : child;
            return null;
        }

        public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();
        internal bool m_Started;

        public Coroutine StartCoroutine(IEnumerator _routine)
        {
            var coroutine = new Coroutine(_routine);
            m_Coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(IEnumerator _routine)
        {
            foreach (Coroutine coroutine in m_Coroutines)
                if (coroutine.m_Root == _routine)
                    coroutine.m_Done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine coroutine in m_Coroutines)
                coroutine.m_Done = true;
            m_Coroutines.Clear();
        }
    }

    // Runs a routine as Unity does: a yielded IEnumerator runs nested at once, null waits a
    // frame, a WaitForSeconds waits its seconds each time it is yielded.
    public sealed class Coroutine
    {
        private readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal readonly IEnumerator m_Root;
        internal bool m_Done;
        private int m_WakeFrame;
        private double m_WakeTime;

        internal Coroutine(IEnumerator _root)
        {
            m_Root = _root;
            m_Stack.Push(_root);
        }

        internal void Resume()
        {
            if (!m_Done && Engine.s_Frame >= m_WakeFrame && Engine.s_Time >= m_WakeTime - 1e-6)
                Step();
        }

        internal void Step()
        {
            while (!m_Done)
            {
                IEnumerator top = m_Stack.Peek();
                bool more = top.MoveNext();
                if (m_Done)
                    return;
                if (!more)
                {
                    m_Stack.Pop();
                    m_Done = m_Stack.Count == 0;
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    m_Stack.Push(nested);
                    continue;
                }
                // Any other yielded value, including a Coroutine from StartCoroutine, only waits
                // one frame here, unlike Unity, which waits for that coroutine to finish.
                m_WakeFrame = Engine.s_Frame + 1;
                m_WakeTime = top.Current is WaitForSeconds wait ? Engine.s_Time + wait.m_Seconds : 0;
                return;
            }
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float _seconds) { m_Seconds = _seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float _x, float _y, float _z) { x = _x; y = _y; z = _z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 operator +(Vector3 _a, Vector3 _b) { return new Vector3(_a.x + _b.x, _a.y + _b.y, _a.z + _b.z); }
        public static Vector3 operator -(Vector3 _a, Vector3 _b) { return new Vector3(_a.x - _b.x, _a.y - _b.y, _a.z - _b.z); }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float _r, float _g, float _b, float _a = 1f) { r = _r; g = _g; b = _b; a = _a; }
        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
        public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed size here; Unity reports the real screen.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public static class Application
    {
        /// <summary>
        /// A fixed string here; Unity answers the version set in the player settings.
        /// </summary>
        public static string version { get { return "1.0.0"; } }

        // There is no browser here: the address is printed.
        public static void OpenURL(string _url) { Console.WriteLine("OpenURL: " + _url); }
    }

    public static class Debug
    {
        public static void LogFormat(string _format, params object[] _args) { Console.WriteLine(_format, _args); }
    }

    public static class Random
    {
        private static readonly System.Random s_Random = new System.Random();

        public static int Range(int _min, int _max) { return s_Random.Next(_min, _max); }
        /// <summary>
        /// The maximum is never returned here, since NextDouble is below 1, unlike Unity, whose
        /// float Range can return it.
        /// </summary>
        public static float Range(float _min, float _max) { return _min + (float)s_Random.NextDouble() * (_max - _min); }
    }

    public static class Time
    {
        /// <summary>
        /// This is the loop's game clock here, not wall time as in Unity.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)Engine.s_Time; } }
        public static float deltaTime { get { return Engine.FrameTime; } }
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public Texture2D(int _width, int _height) { }
    }

    public class AudioClip : Object { }

    // There is no sound device: a source keeps its settings and plays nothing.
    public class AudioSource : Behaviour
    {
        public bool mute;
        public float volume = 1f;
        public void PlayOneShot(AudioClip _clip) { }
    }

    // There are no assets: every load answers a blank object named after its path.
    public static class Resources
    {
        public static T Load<T>(string _path) where T : Object, new()
        {
            return new T { name = _path };
        }
    }

    // Kept in memory, written to PlayerPrefs.json in the working folder on Save() and read back
    // from it on first use.
    public static class PlayerPrefs
    {
        private const string FILE = "PlayerPrefs.json";
        private static Dictionary<string, string> s_Data;

        private static Dictionary<string, string> Data
        {
            get
            {
                if (s_Data == null)
                    s_Data = File.Exists(FILE) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FILE)) : new Dictionary<string, string>();
                return s_Data;
            }
        }

        public static string GetString(string _key, string _default = "")
        {
            string value;
            return Data.TryGetValue(_key, out value) ? value : _default;
        }

        public static void SetString(string _key, string _value) { Data[_key] = _value; }
        public static void DeleteAll() { Data.Clear(); }
        public static void Save() { File.WriteAllText(FILE, JsonSerializer.Serialize(Data)); }
    }
}
