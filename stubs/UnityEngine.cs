// Stand-in for the Unity engine: no rendering, only the objects, components, prefs and player loop these scripts use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal static List<GameObject> destroyed = new List<GameObject>();

        /// <summary>
        /// Unlike Unity, the copy keeps the original's name with no "(Clone)" suffix, and its
        /// components, cloned rather than added, get no Awake call.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var map = new Dictionary<object, object>();
            Copy((original as GameObject ?? (original as Component).gameObject).transform, parent, map);
            foreach (Component c in map.Values.OfType<Component>())
                for (Type t = c.GetType(); t != null; t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is object value && map.TryGetValue(value, out object copy))
                            f.SetValue(c, copy);
            return (T)map[original];
        }

        static void Copy(Transform source, Transform parent, Dictionary<object, object> map)
        {
            GameObject from = source.gameObject, to = new GameObject(from.name);
            to.SetActive(from.activeSelf);
            to.transform.SetParent(parent);
            map[from] = to;
            map[source] = to.transform;
            foreach (Component c in from.components.Skip(1))
            {
                Component copy = (Component)c.MemberwiseClone();
                to.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.children)
                Copy(child, to.transform, map);
        }

        public static void Destroy(Object obj)
        {
            // Only a GameObject can be passed here, and a component throws InvalidCastException;
            // Unity would remove just that component.
            destroyed.Add((GameObject)obj);
        }

        public static Object[] FindObjectsOfType(Type type, bool includeInactive)
        {
            // Only components are searched, so asking for GameObject finds nothing, unlike Unity,
            // which returns game objects.
            return scene.Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectsOfType(typeof(T), false).FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 localPosition;
        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform parent)
        {
            this.parent?.children.Remove(this);
            this.parent = parent;
            parent?.children.Add(this);
        }
    }

    public class MonoBehaviour : Component
    {
        public void Invoke(string methodName, float time)
        {
            PlayerLoop.invokes.Add((this, methodName, PlayerLoop.time + time));
        }
    }

    public class GameObject : Object
    {
        public string name;
        public Transform transform;
        internal List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            // Awake runs at once, even on an inactive object; Unity waits until the object becomes
            // active.
            PlayerLoop.Call(c, "Awake");
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            // Only the flag changes; Unity would also send OnEnable or OnDisable.
            active = value;
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
    }

    // Unity's player loop, run one frame per call: Start once, Update, due Invoke calls, then deferred destroys.
    public static class PlayerLoop
    {
        internal static float time;
        internal static List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        static HashSet<Object> started = new HashSet<Object>();

        public static void RunFrame()
        {
            Object[] live = Object.FindObjectsOfType(typeof(MonoBehaviour), false);
            foreach (Object b in live)
                if (started.Add(b))
                    Call(b, "Start");
            foreach (Object b in live)
                Call(b, "Update");
            foreach (var due in invokes.Where(i => i.due <= time).ToList())
            {
                invokes.Remove(due);
                Call(due.target, due.method);
            }
            foreach (GameObject go in Object.destroyed)
            {
                go.transform.SetParent(null);
                Remove(go);
            }
            Object.destroyed.Clear();
            time += 1 / 60f;
        }

        static void Remove(GameObject go)
        {
            Object.scene.Remove(go);
            foreach (Transform child in go.transform.children)
                Remove(child.gameObject);
        }

        internal static void Call(object target, string method)
        {
            target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(target, null);
        }
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 operator *(Vector3 v, float d) => new Vector3(v.x * d, v.y * d, v.z * d);
    }

    public record struct Color32(byte r, byte g, byte b, byte a);

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color white => new Color(1, 1, 1, 1);
        public static Color grey => new Color(0.5f, 0.5f, 0.5f, 1);
        public static Color red => new Color(1, 0, 0, 1);
        public static Color green => new Color(0, 1, 0, 1);
        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    // Kept in a file beside the program, so progress lasts between runs.
    public static class PlayerPrefs
    {
        static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
        static Dictionary<string, string> prefs = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue) => Get(key, defaultValue);
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);

        public static void DeleteAll()
        {
            prefs.Clear();
            File.Delete(path);
        }

        static T Get<T>(string key, T defaultValue)
        {
            return prefs.TryGetValue(key, out string value) ? (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture) : defaultValue;
        }

        static void Set(string key, object value)
        {
            prefs[key] = Convert.ToString(value, CultureInfo.InvariantCulture);
            // Each set rewrites the file at once; Unity writes prefs to disk on quit or on
            // PlayerPrefs.Save.
            File.WriteAllText(path, JsonSerializer.Serialize(prefs));
        }
    }

    public class TextAsset : Object
    {
        public string text;

        public TextAsset(string text)
        {
            this.text = text;
        }
    }

    public class WWW
    {
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class SerializeField : Attribute
    {
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction calls;

        public void AddListener(UnityAction call)
        {
            calls += call;
        }

        public void Invoke()
        {
            calls?.Invoke();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Loading a scene unloads the objects of the one before.
        public static void LoadScene(string sceneName)
        {
            // Unity finishes LoadScene in the next frame and builds the named scene; here the old
            // objects go at once and nothing new is loaded.
            Console.WriteLine("Scene: " + sceneName);
            Object.scene.Clear();
            PlayerLoop.invokes.Clear();
        }
    }
}
