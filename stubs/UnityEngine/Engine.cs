// Stand-in for the Unity engine, not Unity's code: objects, components, scenes and the frame,
// only as far as Project Outpost's scripts call them, plus Host and SceneManager.Register/Load,
// the calls with which a host program drives it.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>
        /// Only a null reference is false here; in Unity a destroyed object also tests false.
        /// </summary>
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null);

        // The components of the given type on the scene's active objects.
        public static T[] FindObjectsOfType<T>() where T : Object =>
            GameObject.all.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new();
        internal List<Component> components = new();
        public string name;
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        /// <summary>
        /// Sets the flag only: Unity's SetActive also sends OnEnable or OnDisable to the object's
        /// scripts.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => all.Find(g => g.activeSelf && g.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public enum Space { World }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;

        public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
        {
            this.position = position;
            this.rotation = rotation;
        }

        public void Translate(float x, float y, float z, Space relativeTo) => position += new Vector3(x, y, z);
    }

    public class MonoBehaviour : Component
    {
        internal static List<Routine> routines = new();
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            var running = new Routine { owner = this, steps = routine };
            routines.Add(running);
            running.Step();
        }

        public static void print(object message) => Debug.Log(message);

        // Calls the script's own method of that name, private or not, as Unity does.
        internal void Send(string method, params object[] args)
        {
            if (gameObject.activeSelf)
            {
                GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
            }
        }
    }

    // A coroutine: null waits a frame, WaitForSeconds that much game time.
    class Routine
    {
        internal MonoBehaviour owner;
        internal IEnumerator steps;
        internal float until;
        internal int frame = -1;

        internal void Step()
        {
            if (!owner.gameObject.activeSelf || Time.frameCount <= frame || Time.time < until)
            {
                return;
            }
            frame = Time.frameCount;
            if (!steps.MoveNext())
            {
                MonoBehaviour.routines.Remove(this);
                return;
            }
            until = Time.time + (steps.Current is WaitForSeconds wait ? wait.seconds : 0);
        }
    }

    public static class Host
    {
        // Holds these keys, and no others, until the next call.
        public static void Hold(params KeyCode[] keys) => Input.held = new(keys);

        // Runs one frame; Unity runs no physics step or several when a frame is longer or shorter than one step.
        public static void Frame(int physicsSteps = 1)
        {
            SceneManagement.SceneManager.LoadRequested();
            Time.time += Time.deltaTime;
            var scripts = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (var script in scripts.Where(s => !s.started))
            {
                script.started = true;
                script.Send("Start");
            }
            for (int step = 0; step < physicsSteps; step++)
            {
                foreach (var script in scripts)
                {
                    script.Send("FixedUpdate");
                }
                Physics.Triggers();
            }
            foreach (var script in scripts)
            {
                script.Send("Update");
            }
            foreach (var routine in MonoBehaviour.routines.ToArray())
            {
                routine.Step();
            }
            Input.previous = Input.held;
            Time.frameCount++;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static Dictionary<string, Action> builders = new();
        static string active;
        internal static string requested;
        static int requestedIn;

        public static void Register(string sceneName, Action build) => builders[sceneName] = build;

        // Drops the current scene's objects and coroutines and builds the named scene, now.
        public static void Load(string sceneName)
        {
            GameObject.all.Clear();
            MonoBehaviour.routines.Clear();
            Physics.contacts.Clear();
            active = sceneName;
            requested = null;
            builders[sceneName]();
        }

        // A scene asked for in a frame, or before it, loads as the next frame starts.
        internal static void LoadRequested()
        {
            if (requested != null && requestedIn < Time.frameCount)
            {
                Load(requested);
            }
        }

        public static Scene GetActiveScene() => new Scene { name = active };

        public static void LoadScene(string sceneName)
        {
            requested = sceneName;
            requestedIn = Time.frameCount;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
            return new AsyncOperation();
        }
    }
}
