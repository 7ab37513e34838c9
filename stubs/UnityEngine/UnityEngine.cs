// Stand-in for the Unity engine, not the engine: only what the game's scripts call, plus Engine, the
// host's hook that moves the engine clock on so that coroutines resume as Unity's player loop resumes them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Engine
    {
        // Milliseconds of one frame; a coroutine that yields null waits one of them.
        const long Step = 20;
        static long now;
        static List<(MonoBehaviour owner, IEnumerator routine, long wake)> routines = new List<(MonoBehaviour, IEnumerator, long)>();
        public static List<GameObject> objects = new List<GameObject>();

        public static void Reset()
        {
            routines.Clear();
            objects.Clear();
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                routines.Add((owner, routine, now + (wait == null ? Step : (long)Math.Round(wait.seconds * 1000))));
            }
        }

        /// <summary>
        /// Game time moves only through this call, in 20 ms steps, unlike Unity's frame clock; a
        /// 0.3 second wait resumes on the step that reaches 300 ms after it began.
        /// </summary>
        public static void Advance(float seconds)
        {
            long end = now + (long)Math.Round(seconds * 1000);
            while (now < end)
            {
                now += Step;
                foreach (var due in routines.Where(r => r.wake <= now).ToList())
                {
                    routines.Remove(due);
                    // Unity stops the coroutines of a destroyed or deactivated object.
                    if (objects.Contains(due.owner.gameObject) && due.owner.gameObject.activeSelf)
                        Resume(due.owner, due.routine);
                }
            }
        }
    }

    public class Object
    {
        public string name;

        /// <summary>
        /// Copies only the source object's own components, shallowly, without children or rotation,
        /// and calls no Awake; Unity clones the whole hierarchy and wakes its behaviours.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            GameObject copy = new GameObject(source.name + "(Clone)");
            foreach (Component component in source.components)
            {
                Component clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            copy.transform.position = position;
            return original is GameObject ? copy as T : copy.components[source.components.IndexOf(original as Component)] as T;
        }

        /// <summary>
        /// Takes effect at once, unlike Unity, which destroys after the current update.
        /// </summary>
        public static void Destroy(GameObject gameObject)
        {
            gameObject.transform.SetParent(null);
            Engine.objects.Remove(gameObject);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>
        /// Searches inactive objects too, unlike Unity, whose default skips components on inactive
        /// objects.
        /// </summary>
        public T GetComponentInChildren<T>() where T : Component
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform)
                found = found ?? child.GetComponentInChildren<T>();
            return found;
        }
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(this, routine);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class GameObject : Object
    {
        public Transform transform = new Transform();
        public bool activeSelf { get; private set; } = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform.gameObject = this;
            Engine.objects.Add(this);
        }

        /// <summary>
        /// Sets only this flag and sends no OnEnable or OnDisable, as Unity would.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 position;
        public Vector3 localScale = Vector3.one;
        Transform parent;
        List<Transform> children = new List<Transform>();

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
        }

        public IEnumerator GetEnumerator()
        {
            return children.GetEnumerator();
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

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }

        public static Vector3 operator *(Vector3 v, float f)
        {
            return new Vector3(v.x * f, v.y * f, v.z * f);
        }

        public override string ToString()
        {
            return $"({x}, {y}, {z})";
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity;
    }

    public class Animator : Component
    {
        // Animations are not rendered here.
        public void Play(string stateName)
        {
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

    public static class JsonUtility
    {
        static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }
    }

    // Kept in memory for the life of the process.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue)
        {
            return values.TryGetValue(key, out object value) ? (T)value : defaultValue;
        }

        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        public void Play()
        {
            Debug.Log("plays " + clip.name);
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            Debug.Log("plays " + oneShot.name);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}
