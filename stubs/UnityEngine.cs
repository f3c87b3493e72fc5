// A plain stand-in for the Unity engine, not the engine itself: only the members that the game's
// scripts and the host (example/) call. Engine is the host's side: it starts a run, builds scenes
// through the host and steps frames, calling the scripts' Awake, Start and Update by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Every loaded object, in creation order.</summary>
        public static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();
        internal static AsyncOperation pending;
        internal static decimal now;
        internal static int scene;
        static Action<int> build;

        /// <summary>Starts a new run: empty world and prefs, then scene 0 built by buildScene and awoken.</summary>
        public static void Start(Action<int> buildScene)
        {
            Objects.Clear();
            routines.Clear();
            PlayerPrefs.values.Clear();
            build = buildScene;
            now = 0;
            Time.timeScale = 1f;
            Load(new AsyncOperation());
        }

        /// <summary>One frame: a due scene load, then Start, Update and coroutines; time then moves by seconds × timeScale.</summary>
        public static void Step(float seconds)
        {
            if (pending != null) Load(pending);
            foreach (var b in Behaviours())
                if (b.gameObject.activeInHierarchy && !b.started)
                {
                    b.started = true;
                    b.Call("Start");
                }
            foreach (var b in Behaviours())
                if (b.gameObject.activeInHierarchy && b.started) b.Call("Update");
            foreach (var r in routines.ToList())
            {
                var ready = r.routine.Current switch
                {
                    WaitForSeconds w => now >= w.until,
                    AsyncOperation a => a.isDone,
                    _ => true
                };
                if (!r.owner.gameObject.activeInHierarchy || ready && !r.routine.MoveNext()) routines.Remove(r);
            }
            now += (decimal)seconds * (decimal)Time.timeScale;
        }

        internal static void Wake()
        {
            foreach (var b in Behaviours())
                if (b.gameObject.activeInHierarchy && !b.awoken)
                {
                    b.awoken = true;
                    b.Call("Awake");
                }
        }

        static List<MonoBehaviour> Behaviours() => Objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

        static void Load(AsyncOperation operation)
        {
            pending = null;
            foreach (var o in Objects.Where(o => !o.kept).ToList()) Object.Destroy(o);
            scene = operation.scene;
            build(scene);
            operation.isDone = true;
            Wake();
        }
    }

    public class Object
    {
        public string name;

        public static void Destroy(Object obj)
        {
            // Removes and hides the object at once and accepts only a GameObject, unlike Unity,
            // which destroys at the end of the frame and also takes components.
            var o = (GameObject)obj;
            Engine.Objects.Remove(o);
            o.activeSelf = false;
        }

        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
    }

    public class GameObject : Object
    {
        public string tag;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true, kept;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.Objects.Add(this);
        }

        public GameObject gameObject => this;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value) Engine.Wake();
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public Transform parent;
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public static void print(object message) => Console.WriteLine(message);

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) Engine.routines.Add((this, routine));
        }

        internal void Call(string method) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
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

        public override string ToString() => $"({x}, {y}, {z})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Prefs live only in memory and Engine.Start clears them, unlike Unity, which saves them
        /// between runs.
        /// </summary>
        internal static readonly Dictionary<string, float> values = new Dictionary<string, float>();
        public static int GetInt(string key) => (int)GetFloat(key);
        public static float GetFloat(string key) => values.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => values[key] = value;
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float time => (float)Engine.now;
    }

    public class WaitForSeconds
    {
        internal readonly decimal until;
        public WaitForSeconds(float seconds) => until = Engine.now + (decimal)seconds;
    }

    public class AsyncOperation
    {
        public bool isDone;
        internal int scene;
    }

    public static class AudioListener
    {
        /// <summary>
        /// Starts at 0 in this stub, unlike Unity, where the listener volume starts at 1.
        /// </summary>
        public static float volume;
    }

    public class AudioClip : Object
    {
    }

    public class Material : Object
    {
        /// <summary>
        /// Does nothing in this stub, unlike Unity, which sets the named float property of the
        /// material's shader.
        /// </summary>
        public void SetFloat(string name, float value)
        {
        }
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    public static class Application
    {
        /// <summary>
        /// Prints the URL, unlike Unity, which opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine(url);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => LoadSceneAsync(sceneBuildIndex);

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Engine.pending = new AsyncOperation { scene = sceneBuildIndex };

        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.scene };
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public float fillAmount;
    }

    public class Button : Component
    {
        public bool interactable = true;
        /// <summary>What the scene wires to the button; the host calls it on a click.</summary>
        public Action onClick;
    }
}
