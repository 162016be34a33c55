// A plain stand-in for the Unity engine, not Unity itself: only the members that the screen calls,
// plus the few that the example host needs to do Unity's part (AddComponent, SendMessage,
// RunDueInvokes, Time.Advance, Input.pressedKey, PlayerPrefs.DeleteAll).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public readonly Transform transform;
        readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public bool activeSelf => active;
        /// <summary>
        /// Only this object's own flag changes. Unlike Unity, hiding a parent here leaves its
        /// children counted as shown, and there is no activeInHierarchy.
        /// </summary>
        public void SetActive(bool value) => active = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>Calls the named method, public or not, on every MonoBehaviour of this object.</summary>
        public void SendMessage(string methodName)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
                behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    ?.Invoke(behaviour, null);
        }
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public Transform GetChild(int index) => children[index];
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        readonly List<(string method, float due)> pending = new List<(string, float)>();

        public static void print(object message) => Console.WriteLine(message);

        public void Invoke(string methodName, float time) => pending.Add((methodName, Time.time + time));
        public void CancelInvoke(string methodName) => pending.RemoveAll(p => p.method == methodName);

        /// <summary>Runs, in the order they fall due, the Invokes whose delay has passed on the clock.</summary>
        public void RunDueInvokes()
        {
            var due = pending.Where(p => p.due <= Time.time).OrderBy(p => p.due).ToList();
            foreach (var call in due)
            {
                if (!pending.Remove(call))
                    continue;
                GetType().GetMethod(call.method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Invoke(this, null);
            }
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public class Sprite
    {
        public string name;
    }

    public class AnimationClip
    {
        public string name;
        public float length;
    }

    public enum PlayMode { StopSameLayer }

    public class Animation : Behaviour
    {
        public string playing;
        public void Play(string animation, PlayMode mode) => playing = animation;
    }

    /// <summary>A scene load that rises by 0.45 a second of game time and holds at 0.9 until activation.</summary>
    public class AsyncOperation
    {
        readonly float start = Time.time;
        public float progress => Math.Min(0.9f, (Time.time - start) * 0.45f);
    }

    public static class Application
    {
        public static AsyncOperation LoadLevelAsync(string name)
        {
            Console.WriteLine("Loading scene \"" + name + "\"");
            return new AsyncOperation();
        }

        /// <summary>
        /// This only prints the name, unlike Unity, which replaces the scene; the screen keeps
        /// running afterwards.
        /// </summary>
        public static void LoadLevel(string name) => Console.WriteLine("Loading level \"" + name + "\"");
        public static void OpenURL(string url) => Console.WriteLine("Opening " + url);
        public static void Quit() => Console.WriteLine("Quitting");
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static string GetString(string key) => values.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetString(string key, string value) => values[key] = value;
        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        /// <summary>
        /// Nothing is written to disk here, unlike Unity. The values live in one static dictionary
        /// shared by every host in the process until DeleteAll, and Time.time is never reset
        /// either.
        /// </summary>
        public static void Save() { }
        public static void DeleteAll() => values.Clear();
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float time { get; private set; }

        /// <summary>The host moves game time on by one frame; it stands while timeScale is 0.</summary>
        public static void Advance(float seconds) => time += seconds * timeScale;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public static class Input
    {
        /// <summary>The key that the host pressed in the current frame.</summary>
        public static KeyCode pressedKey;
        public static bool GetKeyDown(KeyCode key) => key == pressedKey;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        public static EventSystem current;
        public GameObject currentSelectedGameObject;
    }
}

// Named only in the script's using lines.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement { }
}
