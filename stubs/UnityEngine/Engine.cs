// Stand-in for the Unity engine's player loop, scenes, time, input and application, driven by the
// host (example/): it loads scenes through the builders it registered and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static bool building;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float resumeAt;
        }

        static readonly List<Routine> routines = new List<Routine>();

        public static bool hasQuit { get; private set; }
        static bool paused;

        internal static void Wake(GameObject gameObject)
        {
            foreach (Component component in components.Where(c => c.gameObject.activeInHierarchy && IsWithin(c.gameObject, gameObject)).ToArray())
            {
                Wake(component);
            }
        }

        static bool IsWithin(GameObject child, GameObject root)
        {
            return child == root || (child.transform.parent != null && IsWithin(child.transform.parent.gameObject, root));
        }

        internal static void Wake(Component component)
        {
            if (!component.awoken && !building)
            {
                component.awoken = true;
                Send(component, "Awake");
            }
        }

        /// <summary>
        /// Calls a method of that name, public or not, with the given arguments; false if it has none.
        /// </summary>
        internal static bool Send(Component component, string methodName, params object[] args)
        {
            MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args.Select(a => a.GetType()).ToArray(), null);
            if (method == null)
            {
                return false;
            }
            try
            {
                method.Invoke(component, args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            if (Advance(routine))
            {
                routines.Add(routine);
            }
        }

        static bool Advance(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                return false;
            }
            // A yielded AsyncOperation, or any value other than WaitForSeconds, resumes on the
            // next frame, whereas Unity waits for the operation to finish.
            routine.resumeAt = routine.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
            return true;
        }

        /// <summary>
        /// Builds a scene: the builder makes its objects, then each active component wakes in the
        /// order it was made.
        /// </summary>
        internal static void Load(Action builder)
        {
            foreach (GameObject gameObject in objects.Where(o => !o.kept && !(o.transform.parent != null && o.transform.parent.gameObject.kept)).ToArray())
            {
                Destroy(gameObject);
            }
            building = true;
            try
            {
                builder();
            }
            finally
            {
                building = false;
            }
            foreach (Component component in components.ToArray())
            {
                if (component.gameObject.activeInHierarchy)
                {
                    Wake(component);
                }
            }
        }

        static void Destroy(GameObject gameObject)
        {
            gameObject.destroyed = true;
            objects.Remove(gameObject);
            foreach (Component component in gameObject.components)
            {
                component.destroyed = true;
                components.Remove(component);
            }
            routines.RemoveAll(r => r.owner.gameObject == gameObject);
        }

        /// <summary>
        /// Destroys every object, kept ones too, as a new run of the player starts with none.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject gameObject in objects.ToArray())
            {
                Destroy(gameObject);
            }
            UnityEngine.SceneManagement.SceneManager.pending = null;
            hasQuit = paused = false;
        }

        /// <summary>
        /// One frame: a pending scene load, then Start where it is due, Update, and the coroutines.
        /// A paused application has no frames.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            if (paused)
            {
                return;
            }
            UnityEngine.SceneManagement.SceneManager.LoadPending();
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Behaviour[] running = components.OfType<Behaviour>().ToArray();
            foreach (Behaviour behaviour in running)
            {
                if (!behaviour.started && Runs(behaviour))
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            foreach (Behaviour behaviour in running)
            {
                if (behaviour.started && Runs(behaviour))
                {
                    Send(behaviour, "Update");
                }
            }
            foreach (Routine routine in routines.ToArray())
            {
                if (routine.owner.gameObject.activeInHierarchy && Time.time >= routine.resumeAt - 0.0001f && !Advance(routine))
                {
                    routines.Remove(routine);
                }
            }
            Input.Clear();
        }

        static bool Runs(Behaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.enabled && behaviour.awoken && behaviour.gameObject.activeInHierarchy;
        }

        /// <summary>
        /// Tells every active component that the application is paused or resumed.
        /// </summary>
        public static void Pause(bool pause)
        {
            paused = pause;
            foreach (Component component in Object.FindObjectsOfType<Component>())
            {
                Send(component, "OnApplicationPause", pause);
            }
        }

        internal static void Quit()
        {
            foreach (Component component in Object.FindObjectsOfType<Component>())
            {
                Send(component, "OnApplicationQuit");
            }
            hasQuit = true;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum RuntimePlatform
    {
        Android
    }

    public static class Application
    {
        public static string persistentDataPath { get; set; }

        public static string version
        {
            // Unity takes the version from the Player Settings; this stub uses the assembly
            // version.
            get { return typeof(Application).Assembly.GetName().Version.ToString(3); }
        }

        public static RuntimePlatform platform
        {
            // Always Android here, whatever the machine.
            get { return RuntimePlatform.Android; }
        }

        public static void OpenURL(string url)
        {
            // Only prints the address, whereas Unity opens it.
            Console.WriteLine("[OpenURL] " + url);
        }

        public static void Quit()
        {
            Engine.Quit();
        }
    }

    public enum KeyCode
    {
        /// <summary>
        /// Only a few of Unity's key codes exist here.
        /// </summary>
        None, Backspace, Tab, Return, Escape, Space, Menu
    }

    /// <summary>
    /// What the player does in the coming frame: the host sets it, and it lasts that one frame.
    /// </summary>
    public static class Input
    {
        static readonly Vector3 rest = new Vector3(0, 0, -1);
        static bool mouseDown;
        static KeyCode keyDown;

        public static Vector3 mousePosition { get; private set; }
        public static Vector3 acceleration { get; private set; } = rest;

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mouseDown;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return key == keyDown;
        }

        public static void Tap(Vector3 screenPoint)
        {
            mouseDown = true;
            mousePosition = screenPoint;
        }

        public static void Tilt(Vector3 g)
        {
            acceleration = g;
        }

        public static void Press(KeyCode key)
        {
            keyDown = key;
        }

        internal static void Clear()
        {
            mouseDown = false;
            keyDown = KeyCode.None;
            // Acceleration returns to rest after each frame, so a tilt lasts one frame, unlike a
            // device's reading.
            acceleration = rest;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static string pending;
        static AsyncOperation operation;

        /// <summary>
        /// The host's builder for a scene: it makes the scene's objects as the scene file holds them.
        /// </summary>
        public static void AddScene(string name, Action builder)
        {
            builders[name] = builder;
        }

        public static void LoadScene(string sceneName)
        {
            LoadSceneAsync(sceneName);
        }

        /// <summary>
        /// As in Unity, the load happens at the start of the next frame.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!builders.ContainsKey(sceneName))
            {
                // Unity logs an error for a scene that is not in the build, while this stub
                // throws.
                throw new ArgumentException("Scene '" + sceneName + "' is not in the build");
            }
            pending = sceneName;
            operation = new AsyncOperation();
            return operation;
        }

        internal static void LoadPending()
        {
            if (pending != null)
            {
                string sceneName = pending;
                pending = null;
                Debug.Log("Loading scene " + sceneName);
                Engine.Load(builders[sceneName]);
                operation.isDone = true;
            }
        }
    }
}
