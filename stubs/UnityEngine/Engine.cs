// Stand-in for Unity: the player's frame loop and scene loading, time, screen, input, logging and the
// application. Engine is the stand-in's own host side: the example registers its scenes and runs frames
// through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The scenes by name, each built in code when it loads.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string scene;
        public static bool quit;
        public static Vector3 mouse;
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> toDestroy = new List<GameObject>();
        internal static string nextScene;
        internal static AsyncOperation loading;
        static readonly List<(MonoBehaviour behaviour, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Takes a built object and its children out of the scene, to serve as a prefab.</summary>
        public static void Prefab(GameObject root)
        {
            objects.Remove(root);
            foreach (Transform child in root.transform.children)
                Prefab(child.gameObject);
        }

        /// <summary>Destroys every scene object and builds the scene of that name.</summary>
        public static void Load(string name)
        {
            foreach (GameObject o in objects)
                o.destroyed = true;
            objects.Clear();
            touching.Clear();
            coroutines.Clear();
            scene = name;
            scenes[name]();
        }

        /// <summary>Runs the frames, holding the keys through them; each key is down in the first one.</summary>
        public static void Run(int frames, params KeyCode[] keys)
        {
            held.UnionWith(keys);
            down.UnionWith(keys);
            for (int i = 0; i < frames && !quit; i++)
            {
                Frame();
                down.Clear();
            }
            held.ExceptWith(keys);
        }

        /// <summary>One frame, in Unity's order.</summary>
        public static void Frame()
        {
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.awoken))
                Awake(b);
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                if (Call(b, "Start") is IEnumerator routine)
                    coroutines.Add((b, routine));
            }
            Triggers();
            foreach (MonoBehaviour b in Behaviours())
                Call(b, "Update");
            foreach (var c in coroutines.ToList())
                if (c.behaviour == null || !c.behaviour.gameObject.activeInHierarchy || !c.routine.MoveNext())
                    coroutines.Remove(c);
            GUI.labels.Clear();
            foreach (MonoBehaviour b in Behaviours())
                Call(b, "OnGUI");
            foreach (GameObject o in toDestroy)
                Remove(o);
            toDestroy.Clear();
            if (loading != null && loading.progress < 0.9f)
                loading.progress = Math.Min(loading.progress + 0.3f, 0.9f);
            else if (loading != null)
            {
                loading.isDone = true;
                nextScene = loading.scene;
                loading = null;
            }
            if (nextScene != null)
            {
                string name = nextScene;
                nextScene = null;
                Load(name);
            }
        }

        static MonoBehaviour[] Behaviours() => Object.FindObjectsOfType<MonoBehaviour>();

        internal static void Awake(MonoBehaviour b)
        {
            if (!b.gameObject.activeInHierarchy) return;
            b.awoken = true;
            Call(b, "Awake");
        }

        static void Remove(GameObject o)
        {
            o.destroyed = true;
            objects.Remove(o);
            o.transform.parent?.children.Remove(o.transform);
            foreach (Transform child in o.transform.children.ToList())
                Remove(child.gameObject);
        }

        // Pairs that overlap, of which one at least is a trigger, from different roots.
        static void Triggers()
        {
            var now = new HashSet<(Collider, Collider)>();
            List<Collider> colliders = Object.FindObjectsOfType<Collider>().ToList();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && a.transform.root != b.transform.root && a.Overlaps(b))
                        now.Add((a, b));
                }
            foreach (var pair in now.Where(p => !touching.Contains(p)))
                Send(pair, "OnTriggerEnter");
            var present = new HashSet<Collider>(colliders);
            foreach (var pair in touching.Where(p => !now.Contains(p) && present.Contains(p.Item1) && present.Contains(p.Item2)))
                Send(pair, "OnTriggerExit");
            touching = now;
        }

        static void Send((Collider a, Collider b) pair, string message)
        {
            foreach (MonoBehaviour b in pair.a.gameObject.components.OfType<MonoBehaviour>())
                Call(b, message, pair.b);
            foreach (MonoBehaviour b in pair.b.gameObject.components.OfType<MonoBehaviour>())
                Call(b, message, pair.a);
        }

        // Calls the method by name, private ones too, on an active object; like Unity, logs what it throws.
        static object Call(MonoBehaviour b, string name, params object[] args)
        {
            if (!methods.TryGetValue((b.GetType(), name), out MethodInfo method))
                methods[(b.GetType(), name)] = method = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null || b == null || !b.gameObject.activeInHierarchy) return null;
            try
            {
                return method.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
                return null;
            }
        }
    }

    public class AsyncOperation
    {
        internal string scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public static class Time
    {
        public static float deltaTime => 1f / 60;
    }

    public static class Screen
    {
        public static int width => 1280;
        public static int height => 720;
    }

    public enum KeyCode { Q, E, Z, X, C }

    public static class Input
    {
        public static Vector3 mousePosition => Engine.mouse;

        public static bool GetKey(KeyCode key) => Engine.held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Engine.down.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>Ends the program after this frame.</summary>
        public static void Quit() => Engine.quit = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>At the end of the frame, the scene of that name replaces this one.</summary>
        public static void LoadScene(string sceneName)
        {
            if (Has(sceneName))
                Engine.nextScene = sceneName;
        }

        /// <summary>Progress rises over a few frames to 0.9; then the scene loads and isDone turns true.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName) =>
            Has(sceneName) ? Engine.loading = new AsyncOperation { scene = sceneName } : null;

        static bool Has(string sceneName)
        {
            if (!Engine.scenes.ContainsKey(sceneName))
                Debug.LogError($"Scene '{sceneName}' couldn't be loaded: it is not in the build.");
            return Engine.scenes.ContainsKey(sceneName);
        }
    }
}
