// Stands in for the Unity engine's player: the frame loop, scenes, object registry and the host's controls.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static partial class EngineHost
    {
        internal const string DontDestroyScene = "DontDestroyOnLoad";
        // Root objects of the loaded scenes (and of DontDestroyOnLoad), in order.
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static string activeScene = "";
        static string pendingScene;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Animator> animators = new List<Animator>();
        static readonly Dictionary<string, string[]> assetParts = new Dictionary<string, string[]>();
        static readonly Dictionary<string, byte[]> assetBytes = new Dictionary<string, byte[]>();
        static readonly Dictionary<string, Type> assetTypes = new Dictionary<string, Type>();
        static readonly HashSet<string> togglesOn = new HashSet<string>();
        static readonly HashSet<string> hidden = new HashSet<string>();
        static readonly HashSet<string> toggleGroups = new HashSet<string>();
        static readonly Dictionary<string, string[]> children = new Dictionary<string, string[]>();
        internal static int frameCount;
        // The thread that runs the frames (the engine's main thread).
        internal static int mainThread = -1;
        internal static bool inEndOfFrame;
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float at;
        }

        /// <summary>Simulated seconds each frame advances the clock.</summary>
        public static float FrameTime = 1f / 30f;

        /// <summary>What Application.version reports (the version the game sends to its server).</summary>
        public static string Version = "1.0.0";

        /// <summary>What Application.platform reports (WindowsPlayer, the PC PCGameMain was made for; Android: the phone).</summary>
        public static RuntimePlatform Platform = RuntimePlatform.WindowsPlayer;

        /// <summary>Set by Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>Calls made to the phone's Java side (AndroidJavaObject/AndroidJavaClass), one line each.</summary>
        public static readonly List<string> NativeCalls = new List<string>();

        internal static event Action Resetting;

        /// <summary>Destroys every object and forgets scenes, time, coroutines, invokes, PlayerPrefs (in memory) and listeners.</summary>
        public static void Reset()
        {
            foreach (GameObject go in roots.ToArray()) DestroyNow(go);
            roots.Clear();
            activeScene = "";
            pendingScene = null;
            scenes.Clear();
            pendingDestroy.Clear();
            coroutines.Clear();
            invokes.Clear();
            animators.Clear();
            assetParts.Clear();
            assetBytes.Clear();
            assetTypes.Clear();
            togglesOn.Clear();
            hidden.Clear();
            toggleGroups.Clear();
            children.Clear();
            Resources.cache.Clear();
            frameCount = 0;
            Time.Reset();
            PlayerPrefs.Clear();
            SceneManager.ClearListeners();
            NativeCalls.Clear();
            QuitRequested = false;
            Platform = RuntimePlatform.WindowsPlayer;
            Resetting?.Invoke();
        }

        /// <summary>A scene that starts with these named objects ("a/b" makes a with child b), all blank placeholders, and a "Main Camera".</summary>
        public static void DefineScene(string name, params string[] rootPaths) => DefineScene(name, () =>
        {
            foreach (string path in rootPaths) Placeholder(path);
        });

        /// <summary>For a scene's builder: the blank placeholder at this path ("a/b": b under a), made in the scene being
        /// loaded where it is not there yet.</summary>
        public static GameObject Placeholder(string path)
        {
            string[] parts = path.Split('/');
            GameObject root = roots.FirstOrDefault(r => r.name == parts[0] && r.sceneName == activeScene);
            if (root == null) root = new GameObject(parts[0]) { placeholder = true };
            return parts.Length == 1 ? root : root.transform.Find(path.Substring(parts[0].Length + 1)).gameObject;
        }

        /// <summary>A scene built by the host's own code (it also gets a "Main Camera").</summary>
        public static void DefineScene(string name, Action build) => scenes[name] = build;

        /// <summary>Names the parts of a missing asset: the sprites of a texture (Resources.LoadAll of that path), the animation
        /// clips of the animator controller of a model (an Animator on a placeholder loaded from that path), or the prefabs
        /// of an asset bundle (path: the bundle's file name without extension; AssetBundle.LoadAllAssets).</summary>
        public static void DefineAsset(string path, params string[] parts) => assetParts[path] = parts;

        /// <summary>The contents of a missing text asset: a TextAsset of that name (the last part of its path), loaded from
        /// Resources or from a bundle, holds these bytes.</summary>
        public static void DefineBytes(string name, byte[] bytes) => assetBytes[name] = bytes;

        /// <summary>The type of missing assets that a bundle holds by these names (a texture, a sprite), as a load by name
        /// without a type gets them; a prefab where none is named.</summary>
        public static void DefineType(Type type, params string[] names)
        {
            foreach (string name in names) assetTypes[name] = type;
        }

        /// <summary>The toggles of a missing prefab that are on as the prefab was saved (paths under the prefab).</summary>
        public static void DefineOn(string prefab, params string[] toggles)
        {
            foreach (string path in toggles) togglesOn.Add(prefab + "/" + path);
        }

        /// <summary>The objects of a missing prefab or scene that were saved hidden (paths under the prefab, or from the
        /// scene's roots).</summary>
        public static void DefineHidden(string art, params string[] paths)
        {
            foreach (string path in paths) hidden.Add(art + "/" + path);
        }

        /// <summary>The toggle groups of a missing prefab: the toggles under each object named here are linked to it.</summary>
        public static void DefineGroups(string prefab, params string[] groups)
        {
            foreach (string path in groups) toggleGroups.Add(prefab + "/" + path);
        }

        /// <summary>Objects a missing prefab holds before the game looks for them (paths under the prefab): an input field
        /// that the game reads only when its form is sent.</summary>
        public static void DefineChildren(string prefab, params string[] paths) => children[prefab] = paths;

        internal static Type AssetType(string name) => assetTypes.TryGetValue(name, out Type t) ? t : null;

        internal static bool IsOn(string artPath) => artPath != null && togglesOn.Contains(artPath);

        internal static bool IsHidden(string artPath) => artPath != null && hidden.Contains(artPath);

        internal static bool IsGroup(string artPath) => artPath != null && toggleGroups.Contains(artPath);

        internal static byte[] AssetBytes(string name) => assetBytes.TryGetValue(name, out byte[] b) ? b : new byte[0];

        internal static string[] Children(string prefab) => children.TryGetValue(prefab, out string[] c) ? c : new string[0];

        internal static string[] AssetParts(string path) => path != null && assetParts.TryGetValue(path, out string[] p) ? p : new string[0];

        /// <summary>Loads the first scene, as the player does at start.</summary>
        public static void LoadFirstScene(string name)
        {
            mainThread = Environment.CurrentManagedThreadId;
            pendingScene = name;
            LoadPendingScene();
        }

        internal static void RequestScene(string name) => pendingScene = name;

        static void LoadPendingScene()
        {
            if (pendingScene == null) return;
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject go in roots.ToArray())
                if (go.sceneName != DontDestroyScene) DestroyNow(go);
            activeScene = name;
            if (scenes.TryGetValue(name, out Action build))
            {
                GameObject cam = new GameObject("Main Camera") { tag = "MainCamera", placeholder = true };
                cam.AddComponent<Camera>();
                build();
            }
            SceneManager.RaiseLoaded(new Scene(name));
        }

        /// <summary>Runs n frames, each advancing time by FrameTime.</summary>
        public static void Frame(int n = 1)
        {
            for (int i = 0; i < n; i++) RunFrame();
        }

        /// <summary>Runs frames until that much simulated (unscaled) time has passed.</summary>
        public static void Wait(float seconds)
        {
            float end = Time.unscaledTime + seconds;
            while (Time.unscaledTime < end - 1e-5f) RunFrame();
        }

        /// <summary>Runs frames (sleeping about 5 ms between) until done() or the real-time timeout.</summary>
        public static bool RunUntil(Func<bool> done, float realSecondsTimeout = 10)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!done())
            {
                if (sw.Elapsed.TotalSeconds > realSecondsTimeout) return false;
                RunFrame();
                Thread.Sleep(5);
            }
            return true;
        }

        static void RunFrame()
        {
            mainThread = Environment.CurrentManagedThreadId;
            LoadPendingScene();
            frameCount++;
            Time.Advance(FrameTime);
            StartNew();
            while (Time.fixedTime + Time.fixedDeltaTime <= Time.time)
            {
                Time.fixedTime += Time.fixedDeltaTime;
                foreach (MonoBehaviour mb in Behaviours())
                    if (mb.started && Running(mb)) Send(mb, "FixedUpdate");
            }
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && Running(mb)) Send(mb, "Update");
            foreach (Invocation inv in invokes.ToArray())
            {
                if (inv.at > Time.time) continue;
                invokes.Remove(inv);
                if (!inv.target.destroyed) CallMessage(inv.target, inv.method, null, 0);
            }
            StepCoroutines(false);
            foreach (Animator a in animators.ToArray()) a.Tick();
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && Running(mb)) Send(mb, "LateUpdate");
            inEndOfFrame = true;
            StepCoroutines(true);
            inEndOfFrame = false;
            coroutines.RemoveAll(c => c.done);
            foreach (Object o in pendingDestroy.ToArray())
                if (o.destroyAt <= Time.time || o.destroyed)
                {
                    pendingDestroy.Remove(o);
                    DestroyNow(o);
                }
            LoadPendingScene();
        }

        // A behaviour added by another's Start starts in the same frame, before any Update (as in the engine).
        static void StartNew()
        {
            for (bool more = true; more;)
            {
                more = false;
                foreach (MonoBehaviour mb in Behaviours())
                    if (!mb.started && Running(mb))
                    {
                        mb.started = more = true;
                        Send(mb, "Start");
                    }
            }
        }

        static void StepCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
                if (c.Ready(endOfFrame)) c.Step();
        }

        static bool Running(Behaviour b) => !b.destroyed && b.enabledValue && b.go.live;

        // Every MonoBehaviour on the objects of the loaded scenes, in tree order.
        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in LiveObjects())
                foreach (Component c in go.components)
                    if (c is MonoBehaviour mb) list.Add(mb);
            return list;
        }

        // The active objects of the loaded scenes and of DontDestroyOnLoad, parents before children.
        internal static List<GameObject> LiveObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject r in roots.ToArray()) Collect(r, list);
            return list;
        }

        static void Collect(GameObject go, List<GameObject> list)
        {
            if (go.destroyed || !go.activeSelf) return;
            list.Add(go);
            foreach (Transform c in go.transform.children.ToArray()) Collect(c.gameObject, list);
        }

        internal static void AddRoot(GameObject go, string scene)
        {
            go.sceneName = scene;
            if (!roots.Contains(go)) roots.Add(go);
        }

        // Destroys an object now: OnDisable and OnDestroy, children included, then it counts as null.
        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Component c in go.components.ToArray())
                    if (c is Behaviour b && !c.destroyed) b.UpdateLive(false);
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) DestroyComponent(c);
                go.destroyed = true;
                Transform p = go.transform.parent;
                if (p != null) p.children.Remove(go.transform);
                else roots.Remove(go);
            }
            else if (obj is Component c && !(c is Transform)) DestroyComponent(c);
            else if (obj is Transform t) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject '" + t.name + "' instead.");
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is Behaviour b)
            {
                b.UpdateLive(false);
                if (b.awoken) Send(b, "OnDestroy");
            }
            c.destroyed = true;
            if (!(c is Transform)) c.go.components.Remove(c);
            if (c is MonoBehaviour mb)
            {
                mb.StopAllCoroutines();
                invokes.RemoveAll(i => i.target == mb);
            }
        }

        // Sends an engine message (Awake, Start, Update...) declared at any access level; logs an exception as the engine does.
        internal static void Send(Behaviour b, string message, object arg = null)
        {
            if (b is MonoBehaviour mb) CallMessage(mb, message, arg, arg == null ? 0 : 1);
        }

        // Calls a method by name (any access level) on a script, with the argument when it takes one parameter
        // (at most maxParams), without when it takes none.
        internal static bool CallMessage(MonoBehaviour target, string name, object arg, int maxParams)
        {
            MethodInfo m = FindMethod(target.GetType(), name, maxParams);
            if (m == null) return false;
            try
            {
                object result = m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null);
                if (result is System.Collections.IEnumerator routine) target.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (ArgumentException e) { Debug.LogException(e); }
            return true;
        }

        static MethodInfo FindMethod(Type type, string name, int maxParams)
        {
            if (methods.TryGetValue((type, name, maxParams), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= maxParams)
                    .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
                if (found != null) break;
            }
            return methods[(type, name, maxParams)] = found;
        }

        /// <summary>Sends OnApplicationPause(paused) to every running script.</summary>
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour mb in Behaviours()) if (Running(mb)) Send(mb, "OnApplicationPause", paused);
        }

        /// <summary>What Application.Quit does: sets QuitRequested, sends OnApplicationQuit, saves PlayerPrefs.</summary>
        public static void Quit()
        {
            QuitRequested = true;
            foreach (MonoBehaviour mb in Behaviours()) if (Running(mb)) Send(mb, "OnApplicationQuit");
            PlayerPrefs.Save();
        }

        /// <summary>The active objects of the loaded scenes, one a line, indented by depth, with what each component shows.</summary>
        public static string Dump()
        {
            StringBuilder sb = new StringBuilder();
            foreach (GameObject go in LiveObjects())
            {
                int depth = 0;
                for (Transform t = go.transform.parent; t != null; t = t.parent) depth++;
                sb.Append(' ', depth * 2).Append(go.name);
                foreach (Component c in go.components)
                {
                    if (c is Behaviour b && !b.enabledValue) continue;
                    string state = c.DumpState();
                    if (state != null) sb.Append(' ').Append(state);
                }
                sb.AppendLine();
            }
            return sb.ToString();
        }
    }
}
