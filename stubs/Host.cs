// Stand-in for the Unity player loop: Host plays the engine's part (frames, messages, coroutines, scene
// loads, input), driven by the example and the tests. Not Unity's code; only what the scripts need.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static bool building;
        static string pendingScene;

        /// <summary>The scenes the build holds: name and the code that builds it.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static string SceneName { get; private set; } = "";
        /// <summary>How many scene loads there have been, for the host to notice one.</summary>
        public static int Loads { get; private set; }
        public static bool QuitRequested { get; internal set; }
        /// <summary>Every Debug line goes here (the console by default).</summary>
        public static Action<string> Output = Console.WriteLine;
        /// <summary>This frame's GUI draws: rectangle, texture, colour.</summary>
        public static readonly List<(Rect rect, Texture texture, Color color)> Draws = new List<(Rect, Texture, Color)>();
        public static IEnumerable<GameObject> Objects => objects.Where(o => !o.destroyed);

        /// <summary>Back to a fresh start: no objects, time, input, scene or settings.</summary>
        public static void Reset(int seed = 0)
        {
            foreach (var go in objects.ToList()) go.destroyed = true;
            objects.Clear(); behaviours.Clear(); destroyQueue.Clear(); Draws.Clear();
            pendingScene = null; SceneName = ""; QuitRequested = false;
            Time.Reset(); Input.Reset(); Random.InitState(seed); Physics.Reset();
            AudioListener.volume = 1; AudioListener.pause = false;
            RenderSettings.Reset(); QualitySettings.SetQualityLevel(5); Screen.Reset(); GUI.color = Color.white;
            Cursor.visible = true; Cursor.lockState = CursorLockMode.None;
        }

        /// <summary>Replaces the scene now: every object goes, the named scene is built and becomes active.</summary>
        public static void Load(string name)
        {
            foreach (var go in objects.ToList()) DestroyNow(go);
            objects.Clear(); behaviours.Clear(); destroyQueue.Clear(); Physics.Reset();
            SceneName = name;
            Loads++;
            building = true;
            try { Scenes[name](); }
            finally { building = false; }
            foreach (var go in objects.ToList())
                if (go.activeInHierarchy) go.ActivationChanged(true);
            RunStarts();
        }

        internal static void RequestLoad(string name)
        {
            if (name == null || !Scenes.ContainsKey(name))
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
            else pendingScene = name;
        }

        public static void Press(KeyCode key) => Input.Press(key);
        public static void Hold(KeyCode key) => Input.Hold(key);
        public static void Release(KeyCode key) => Input.Release(key);
        public static void SetAxis(string name, float value) => Input.axes[name] = value;

        /// <summary>One frame of dt seconds.</summary>
        public static void Step(float dt = 0.02f)
        {
            Time.Advance(dt);
            // FixedUpdate and the physics step run exactly once per frame here, using the frame's
            // scaled deltaTime, and fixedDeltaTime is never read. Unity instead runs them once for
            // every fixed step of fixedDeltaTime that fits into the elapsed time, which can be
            // zero or several times in one frame.
            if (Time.timeScale > 0)
            {
                Broadcast("FixedUpdate");
                Physics.Simulate(Time.deltaTime);
            }
            Broadcast("Update");
            foreach (var mb in Live())
                foreach (var co in mb.routines.ToList())
                    if (mb.routines.Contains(co) && Time.frameCount >= co.resumeFrame && Time.time >= co.resumeTime) Advance(mb, co);
            Broadcast("LateUpdate");
            Draws.Clear();
            Broadcast("OnGUI");
            foreach (var anim in objects.ToList().SelectMany(o => o.GetComponents<Animator>())) anim.Tick(Time.deltaTime);
            foreach (var obj in destroyQueue.ToList()) DestroyNow(obj);
            destroyQueue.Clear();
            if (pendingScene != null) { string s = pendingScene; pendingScene = null; Load(s); }
            Input.EndFrame();
        }

        /// <summary>Runs the game for that long, in 0.02 s frames.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0, n = Mathf.Max(1, Mathf.RoundToInt(seconds / 0.02f)); i < n && !QuitRequested; i++) Step(0.02f);
        }

        static MonoBehaviour[] Live() => behaviours.Where(b => !b.destroyed && b.started && b.isActiveAndEnabled).ToArray();

        static void RunStarts()
        {
            foreach (var mb in behaviours.ToArray())
                if (!mb.started && !mb.destroyed && mb.isActiveAndEnabled) { mb.started = true; Send(mb, "Start"); }
        }

        static void Broadcast(string message)
        {
            RunStarts();
            foreach (var mb in Live())
                if (!mb.destroyed && mb.isActiveAndEnabled) Send(mb, message);
        }

        internal static void Register(GameObject go) => objects.Add(go);

        /// <summary>Calls a script's method by name, public or not, as Unity's messages do; an exception is logged.</summary>
        internal static object Send(MonoBehaviour target, string method, object arg = null)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, method), out MethodInfo info))
            {
                for (Type t = type; t != null && info == null; t = t.BaseType)
                    info = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == method && m.GetParameters().Length <= 1).OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
                methods[(type, method)] = info;
            }
            if (info == null) return null;
            try { return info.Invoke(target, info.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + "\n" + e.InnerException.StackTrace); return null; }
        }

        internal static void Advance(MonoBehaviour mb, Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); more = false; }
            if (!more) { mb.routines.Remove(co); return; }
            co.resumeFrame = Time.frameCount + 1;
            // Only WaitForSeconds is recognised: any other yielded value, including null or a
            // nested Coroutine, resumes on the next frame, whereas Unity waits for a yielded
            // Coroutine to finish first.
            co.resumeTime = co.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        internal static void QueueDestroy(Object obj)
        {
            if (obj != null && !destroyQueue.Contains(obj)) destroyQueue.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                if (go.destroyed) return;
                foreach (var t in go.transform.Subtree().ToList())
                {
                    foreach (var mb in t.gameObject.components.OfType<MonoBehaviour>())
                    {
                        if (mb.enabled && t.gameObject.activeInHierarchy && mb.awoken) Send(mb, "OnDisable");
                        mb.routines.Clear(); mb.destroyed = true;
                    }
                    foreach (var c in t.gameObject.components) c.destroyed = true;
                    t.gameObject.destroyed = true;
                }
                go.transform.SetParent(null, false);
                objects.RemoveAll(o => o.destroyed);
                behaviours.RemoveAll(b => b.destroyed);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb) { if (mb.isActiveAndEnabled) Send(mb, "OnDisable"); mb.routines.Clear(); behaviours.Remove(mb); }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else if (obj != null) obj.destroyed = true;
        }

        /// <summary>Instantiate: copies the object with its children and components; references into the
        /// original's hierarchy point into the copy. The copy is active.</summary>
        internal static GameObject Clone(GameObject source, bool place, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<object, object>();
            bool wasBuilding = building;
            building = true;
            GameObject copy;
            try
            {
                copy = CopyTree(source, null, map);
                copy.name = source.name + "(Clone)";
                // The root copy is always made active, unlike Unity, where instantiating an
                // inactive object gives an inactive copy.
                copy.activeFlag = true;
                foreach (var pair in map.ToList())
                    if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            }
            finally { building = wasBuilding; }
            if (place) { copy.transform.position = position; copy.transform.rotation = rotation; }
            if (!building)
                foreach (var t in copy.transform.Subtree().ToList())
                    if (t.gameObject.activeInHierarchy) t.gameObject.ActivationChanged(true);
            return copy;
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, activeFlag = source.activeFlag };
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.SetParent(parent, false);
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            foreach (var c in source.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.gameObject = go;
                go.components.Add(nc);
                if (nc is MonoBehaviour mb) behaviours.Add(mb);
                if (c is Behaviour b) ((Behaviour)nc).enabled = b.enabled;
                map[c] = nc;
            }
            foreach (var child in source.transform.children.ToList()) CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out object mapped) ? mapped : o;
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map), i);
                    return arr;
                case IDictionary d:
                    var dict = (IDictionary)Activator.CreateInstance(d.GetType());
                    foreach (DictionaryEntry e in d) dict[e.Key] = CopyValue(e.Value, map);
                    return dict;
                case IList l when value.GetType().IsGenericType:
                    var list = (IList)Activator.CreateInstance(l.GetType());
                    foreach (var item in l) list.Add(CopyValue(item, map));
                    return list;
                default: return value;
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float timeScale { get; set; } = 1;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; private set; }
        internal static void Reset() { deltaTime = time = 0; timeScale = 1; fixedDeltaTime = 0.02f; frameCount = 0; }
        internal static void Advance(float dt)
        {
            deltaTime = dt * timeScale; time += deltaTime; frameCount++;
        }
    }

    public static class Application
    {
        public static string loadedLevelName => Host.SceneName;
        public static void LoadLevel(string name) => Host.RequestLoad(name);
        public static void Quit() => Host.QuitRequested = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Output(message?.ToString());
        /// <summary>
        /// The context argument is ignored; Unity uses it to link the console line to that object
        /// in the editor.
        /// </summary>
        public static void Log(object message, Object context) => Log(message);
        public static void LogWarning(object message) => Host.Output("Warning: " + message);
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogError(object message) => Host.Output("Error: " + message);
        public static void LogError(object message, Object context) => LogError(message);
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
    }

    public static class Screen
    {
        public static int width { get; set; }
        public static int height { get; set; }
        public static bool fullScreen { get; set; }
        public static Resolution[] resolutions { get; set; }
        internal static void Reset()
        {
            width = 1920; height = 1080; fullScreen = true;
            resolutions = new[] { new Resolution { width = 1280, height = 720 }, new Resolution { width = 1600, height = 900 }, new Resolution { width = 1920, height = 1080 } };
        }
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    public static class QualitySettings
    {
        static int level = 5;
        public static int GetQualityLevel() => level;
        /// <summary>
        /// applyExpensiveChanges is ignored; in Unity it decides whether costly changes such as
        /// anti-aliasing are applied at once.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) => level = Mathf.Clamp(index, 0, 5);
    }

    public static class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawTexture(Rect position, Texture image) => Host.Draws.Add((position, image, color));
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Host.SceneName };
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName) { }
    }
}
