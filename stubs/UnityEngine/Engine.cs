// Stand-in for the Unity engine (UnityEngine): a plain stand-in with only the members that the
// game's scripts and the example call. Objects, components and coroutines run in-process, with no
// rendering: the example plays the engine's part of loading assets and starting the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private bool _destroyed;

        public string name { get; set; }

        /// <summary>False once the object is destroyed, as in Unity.</summary>
        public static implicit operator bool(Object obj) => (object) obj != null && !obj._destroyed;

        /// <summary>
        /// Destroys at once, unlike Unity, which delays destruction to the end of the current
        /// frame.
        /// </summary>
        public static void Destroy(Object obj) => DestroyImmediate(obj);

        public static void DestroyImmediate(Object obj) => obj.OnDestroy();

        internal virtual void OnDestroy() => _destroyed = true;

        /// <summary>
        /// Copies the original's game object with all its components; references between them
        /// point at the copies.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            var source = original as GameObject ?? ((Component) (Object) original).gameObject;
            // The copy keeps the original's name, unlike Unity, which appends (Clone).
            var map = new Dictionary<object, object> {{source, new GameObject(source.name)}};
            var copy = (GameObject) map[source];
            copy.Components.Clear();
            // Only the object's own components are copied, so child objects are left out, unlike
            // Unity, which copies the whole hierarchy.
            foreach (var component in source.Components)
            {
                var clone = component.Clone();
                clone.gameObject = copy;
                copy.Components.Add(clone);
                map[component] = clone;
            }
            foreach (var clone in copy.Components)
            for (var type = clone.GetType(); type != null; type = type.BaseType)
            foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                var value = field.GetValue(clone);
                if (value != null && map.TryGetValue(value, out var mapped)) field.SetValue(clone, mapped);
            }
            copy.transform.SetParent(parent, worldPositionStays);
            return (T) map[original];
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> Components = new List<Component>();

        /// <summary>A Transform subclass among the components becomes the object's transform.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            AddComponent(components.FirstOrDefault(typeof(Transform).IsAssignableFrom) ?? typeof(Transform));
            foreach (var type in components.Where(t => !typeof(Transform).IsAssignableFrom(t))) AddComponent(type);
        }

        public Transform transform => (Transform) Components[0];

        private void AddComponent(Type type)
        {
            var component = (Component) Activator.CreateInstance(type, true);
            component.gameObject = this;
            Components.Add(component);
        }

        public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => Components.OfType<T>().ToArray();

        internal override void OnDestroy()
        {
            base.OnDestroy();
            transform.SetParent(null);
            // Child objects are not destroyed, unlike Unity, which destroys the whole hierarchy.
            foreach (var component in Components) component.OnDestroy();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        internal virtual Component Clone() => (Component) MemberwiseClone();
    }

    public class Transform : Component, IEnumerable
    {
        private Transform _parent;
        private List<Transform> _children = new List<Transform>();

        public Vector3 localPosition { get; set; }

        /// <summary>
        /// worldPositionStays is ignored and localPosition never changes, unlike Unity, which
        /// adjusts it to keep the world position when the flag is true.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            _parent?._children.Remove(this);
            _parent = parent;
            parent?._children.Add(this);
        }

        /// <summary>The children, as Unity's Transform enumerates them.</summary>
        public IEnumerator GetEnumerator() => _children.ToList().GetEnumerator();

        internal override Component Clone()
        {
            var clone = (Transform) base.Clone();
            clone._parent = null;
            clone._children = new List<Transform>();
            return clone;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 offsetMin { get; set; }
        public Vector2 offsetMax { get; set; }
    }

    public class MonoBehaviour : Component
    {
        /// <summary>Runs the coroutine through at once: web requests finish as they are sent.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext())
            {
                if (routine.Current is IEnumerator nested) StartCoroutine(nested);
            }
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T) Activator.CreateInstance(typeof(T), true);
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) => this.text = text;
        public string text { get; }
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public int width { get; private set; }
        public int height { get; private set; }

        /// <summary>Takes PNG data only; the size is read from its header.</summary>
        public bool LoadImage(byte[] data)
        {
            byte[] signature = {137, 80, 78, 71, 13, 10, 26, 10};
            if (data == null || data.Length < 24 || !data.Take(8).SequenceEqual(signature)) return false;
            width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
            height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            return true;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        /// <summary>
        /// The pivot is ignored, unlike Unity's Sprite, which keeps it.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite {texture = texture, rect = rect};
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
    }

    public struct Vector2
    {
        public static Vector2 zero => new Vector2();
    }

    public struct Vector3
    {
        public static Vector3 zero => new Vector3();
    }

    public struct Rect
    {
        /// <summary>
        /// x and y are dropped, unlike Unity's Rect, which keeps its position.
        /// </summary>
        public Rect(float x, float y, float width, float height)
        {
            this.width = width;
            this.height = height;
        }

        public float width, height;
    }

    public class AsyncOperation
    {
        /// <summary>Operations finish as they start, so a handler is called as it is added, as Unity does then.</summary>
        public event Action<AsyncOperation> completed
        {
            add => value(this);
            remove { }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string menuName { get; set; }
        public string fileName { get; set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogError(object message) => Log("Error: " + message);
        public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
        public static void LogException(Exception exception) => LogError(exception);
    }

    public static class Application
    {
        /// <summary>Read from the machine's language; a run may set another.</summary>
        public static SystemLanguage systemLanguage { get; set; } =
            Enum.TryParse(CultureInfo.CurrentUICulture.EnglishName.Split(' ')[0], out SystemLanguage language) ? language : SystemLanguage.Unknown;

        public static string temporaryCachePath => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "UnityCache")).FullName;
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public static class Random
    {
        private static readonly System.Random Generator = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => Generator.Next(minInclusive, maxExclusive);
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Nothing is written to disk, unlike Unity, which keeps PlayerPrefs between runs; only int
        /// values are held.
        /// </summary>
        private static readonly Dictionary<string, int> Values = new Dictionary<string, int>();

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var value) ? value : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void DeleteAll() => Values.Clear();
    }

    public static class Resources
    {
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
    }
}
