// Stand-in for the Unity engine: the scene, the frame loop, scene loading, time, player prefs and
// input, done plainly for player/, which builds each scene in code and steps the frames. Not the
// real engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The engine's state and frame loop, driven by player/.</summary>
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<BoxCollider> colliders = new List<BoxCollider>();
        internal static readonly List<(Object target, double at)> destroys = new List<(Object, double)>();
        internal static readonly List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
        internal static string pendingScene;
        static bool loading, drawn;
        internal static int frame;
        internal static double now;
        internal static bool quit;

        /// <summary>Forgets the scene, the saved prefs and the clock, as a fresh start of the game.</summary>
        internal static void Reset()
        {
            Clear();
            PlayerPrefs.prefs.Clear();
            held.Clear();
            frame = 0;
            now = 0;
            quit = false;
            Time.timeScale = 1;
            AudioListener.volume = 1;
        }

        static void Clear()
        {
            foreach (var o in objects)
                o.destroyed = true;
            objects.Clear();
            behaviours.Clear();
            colliders.Clear();
            destroys.Clear();
            invokes.Clear();
            coroutines.Clear();
            touching.Clear();
            iTween.pending.Clear();
            pendingScene = null;
        }

        /// <summary>Drops the current scene, has the scene's builder make the new one, and wakes it.</summary>
        internal static void Load(string name)
        {
            Clear();
            Application.loadedLevelName = name;
            Console.WriteLine("scene: " + name);
            loading = true;
            scenes[name]();
            loading = false;
            drawn = false;
            foreach (var o in objects.ToList())
                AwakeAll(o);
        }

        /// <summary>Calls Awake on each behaviour of the object and its children that is active and not yet awake.</summary>
        internal static void AwakeAll(GameObject root)
        {
            if (loading || !root.activeInHierarchy)
                return;
            foreach (var behaviour in root.components.OfType<MonoBehaviour>().ToList())
                if (!behaviour.awoken)
                {
                    behaviour.awoken = true;
                    Call(behaviour, "Awake");
                }
            foreach (var child in root.transform.children.ToList())
                AwakeAll(child.gameObject);
        }

        internal static bool Live(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        internal static List<MonoBehaviour> Running() => behaviours.Where(Live).ToList();

        /// <summary>Runs a newly loaded scene's first frame, so that it is drawn before it is shown or tapped.</summary>
        internal static void Draw()
        {
            if (!drawn)
                Frame();
        }

        /// <summary>One frame of 1/60 s: Start, triggers, Update, invokes and coroutines, tweens, LateUpdate, destroys, scene load.</summary>
        internal static void Frame()
        {
            frame++;
            Time.deltaTime = Time.timeScale / 60;
            now += Time.deltaTime;
            List<MonoBehaviour> starting;
            while ((starting = Running().Where(b => !b.started).ToList()).Count > 0)
                foreach (var b in starting)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            Triggers();
            foreach (var b in Running())
                if (b.started && Live(b))
                    Call(b, "Update");
            foreach (var invoke in invokes.Where(i => i.at <= now).ToList())
            {
                invokes.Remove(invoke);
                if (!invoke.owner.destroyed)
                    Call(invoke.owner, invoke.method);
            }
            foreach (var c in coroutines.Where(c => c.frame <= frame && c.at <= now).ToList())
                if (c.owner.destroyed || !Run(c.owner, "coroutine", () => c.Step()))
                    coroutines.Remove(c);
            iTween.Advance();
            foreach (var b in Running())
                if (b.started && Live(b))
                    Call(b, "LateUpdate");
            foreach (var d in destroys.Where(d => d.at <= now).ToList())
            {
                destroys.Remove(d);
                Destroy(d.target);
            }
            drawn = true;
            if (pendingScene != null)
                Load(pendingScene);
        }

        static void Destroy(Object target)
        {
            if (target.destroyed)
                return;
            target.destroyed = true;
            if (target is GameObject go)
            {
                objects.Remove(go);
                go.transform.parent = null;
                foreach (var c in go.components)
                    c.destroyed = true;
                behaviours.RemoveAll(b => b.gameObject == go);
                colliders.RemoveAll(b => b.gameObject == go);
                foreach (var child in go.transform.children.ToList())
                    Destroy(child.gameObject);
            }
            else if (target is Component c)
            {
                c.gameObject.components.Remove(c);
                behaviours.Remove(c as MonoBehaviour);
                colliders.Remove(c as BoxCollider);
            }
        }

        /// <summary>OnTriggerEnter on both objects when two active boxes, one a trigger, begin to overlap.</summary>
        static void Triggers()
        {
            var active = colliders.Where(c => c.gameObject.activeInHierarchy).ToList();
            var overlapping = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < active.Count; i++)
                for (int j = i + 1; j < active.Count; j++)
                    if ((active[i].isTrigger || active[j].isTrigger) && active[i].Overlaps(active[j]))
                        overlapping.Add((active[i], active[j]));
            var entering = overlapping.Where(pair => !touching.Contains(pair)).ToList();
            touching = overlapping;
            foreach (var (a, b) in entering)
            {
                foreach (var script in a.gameObject.components.OfType<MonoBehaviour>().ToList())
                    Call(script, "OnTriggerEnter", b);
                foreach (var script in b.gameObject.components.OfType<MonoBehaviour>().ToList())
                    Call(script, "OnTriggerEnter", a);
            }
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Calls a script's method by name, if it has one, as the engine calls its messages.</summary>
        internal static void Call(MonoBehaviour script, string name, params object[] args)
        {
            var key = (script.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
                Invoke(script, method, args);
        }

        internal static void Invoke(MonoBehaviour script, MethodInfo method, object[] args) =>
            Run(script, method.Name, () => method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null));

        /// <summary>Runs a script's code; an exception is printed, as the engine's console would, and the frame goes on.</summary>
        static bool Run(MonoBehaviour script, string what, Func<object> code)
        {
            try
            {
                return code() is bool goesOn && goesOn;
            }
            catch (Exception e)
            {
                Console.WriteLine($"{e.GetType().Name}: {e.Message} ({script.GetType().Name}.{what})");
                return false;
            }
        }

        /// <summary>A copy of the object and its children, with copies of their components, then woken.</summary>
        internal static GameObject Clone(GameObject original, Transform parent, string name)
        {
            var copy = new GameObject(name) { tag = original.tag };
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (var c in original.components.Where(c => c is not Transform))
            {
                var component = c.Copy();
                if (component is MonoBehaviour behaviour)
                    behaviour.awoken = behaviour.started = false;
                copy.Attach(component);
            }
            foreach (var child in original.transform.children)
                Clone(child.gameObject, copy.transform, child.name);
            copy.SetActive(original.activeSelf);
            return copy;
        }
    }

    public static class Resources
    {
        public static Object Load(string path) => Engine.prefabs[path];

        /// <summary>Keeps the object, taken out of the scene, as the prefab at path.</summary>
        internal static void Add(string path, GameObject prefab)
        {
            Engine.objects.Remove(prefab);
            Engine.prefabs[path] = prefab;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static int GetInt(string key) => prefs.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static string GetString(string key) => prefs.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetString(string key, string value) => prefs[key] = value;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        /// <summary>The player holds a key for one frame, so a held key went down in this frame.</summary>
        public static bool GetKeyDown(KeyCode key) => Engine.held.Contains(key);
    }

    public enum RuntimePlatform { Android }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        /// <summary>The game's platform.</summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;

        public static void OpenURL(string url) => Console.WriteLine("open: " + url);

        public static void Quit()
        {
            Console.WriteLine("quit");
            Engine.quit = true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Loads the named scene at the end of the frame.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
        public static void LoadSceneAsync(string sceneName) => Engine.pendingScene = sceneName;
    }
}
