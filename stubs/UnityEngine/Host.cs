// Stand-in for the Unity player itself: the host that builds scenes, runs frames on a simulated clock and feeds input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static partial class Host
    {
        public static List<string> Shown = new List<string>();

        /// <summary>Prints what the device would show: "[kind] text" on Console.Out, and the same line into Shown.</summary>
        public static void Show(string kind, string text)
        {
            string line = "[" + kind + "] " + text;
            lock (Shown) Shown.Add(line);
            Console.Out.WriteLine(line);
        }

        public static float FrameSeconds = 1f / 30f;
        /// <summary>What Physics.Raycast hits while set and active (Tap sets it).</summary>
        public static GameObject Pointer;
        /// <summary>GUI.Button(rect, label) is true for this label in the next frame's OnGUI; then it is cleared.</summary>
        public static string GuiClick;
        public static bool QuitRequested;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static double clock;
        internal static int frame;
        internal static bool building;

        static readonly List<Scene> scenes = new List<Scene>();
        static Scene pendingLoad;
        static readonly Dictionary<(Type, string, bool, Type), MethodInfo> methods = new Dictionary<(Type, string, bool, Type), MethodInfo>();

        sealed class Scene
        {
            public int index;
            public string name;
            public Action build;
        }

        internal sealed class PendingInvoke
        {
            public MonoBehaviour owner;
            public string methodName;
            public double due;
            public float repeat;
        }

        // ---- scenes ----

        /// <summary>The builder creates the scene's objects; their Awake / OnEnable run when it returns.</summary>
        public static void RegisterScene(int index, string name, Action build)
        {
            scenes.RemoveAll(s => s.index == index || s.name == name);
            scenes.Add(new Scene { index = index, name = name, build = build });
        }

        /// <summary>Application.LoadLevel, then the load at once (no frame runs).</summary>
        public static void Load(string nameOrIndex)
        {
            int index;
            if (int.TryParse(nameOrIndex, out index)) Application.LoadLevel(index);
            else Application.LoadLevel(nameOrIndex);
            FlushDestroys();
            if (pendingLoad != null) DoLoad();
        }

        internal static void RequestLoad(int index, string name)
        {
            Scene scene = scenes.Find(s => name == null ? s.index == index : s.name == name);
            if (scene == null)
                Show("error", "Level '" + name + "' (" + (name == null ? index : -1) + ") couldn't be loaded because it has not been added to the build settings.");
            else
                pendingLoad = scene;
        }

        static void DoLoad()
        {
            Scene scene = pendingLoad;
            pendingLoad = null;
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.dontDestroyOnLoad && !go.isPrefab) DestroyNow(go);
            Application.loadedLevelName = scene.name;
            Show("scene", scene.name);
            building = true;
            try { if (scene.build != null) scene.build(); }
            finally { building = false; }
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed) Refresh(go, false);
        }

        /// <summary>
        /// Takes go (a root object) and its children out of the scene and makes it a prefab: no Awake, Update...,
        /// not found by Find, kept across loads; Object.Instantiate(go, ...) gives live copies. Call it before
        /// adding components (or inside a scene builder) so that the prefab's own components are never awoken.
        /// </summary>
        public static GameObject Prefab(GameObject go)
        {
            go.isPrefab = true;
            Refresh(go, true);
            return go;
        }

        /// <summary>Destroys every object (OnDisable / OnDestroy), forgets scenes, clears Shown, the PlayerPrefs and
        /// Resources caches, the clock, input, Pointer, GuiClick, QuitRequested, Screen size, reachability, location,
        /// keyboard and AudioListener. Kept: persistentDataPath, platform, FrameSeconds, WWW.HostOverrides.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            scenes.Clear();
            pendingLoad = null;
            building = false;
            lock (Shown) Shown.Clear();
            PlayerPrefs.Forget();
            Resources.cache.Clear();
            clock = 0;
            frame = 0;
            Input.Clear();
            Pointer = null;
            GuiClick = null;
            QuitRequested = false;
            Application.loadedLevelName = string.Empty;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Screen.width = 640;
            Screen.height = 1136;
            TouchScreenKeyboard.Current = null;
            AudioListener.volume = 1f;
        }

        // ---- queries ----

        /// <summary>An active object by name or path, as GameObject.Find.</summary>
        public static GameObject Find(string name) { return GameObject.Find(name); }

        /// <summary>Every object of the scene (and kept ones), active or not; prefabs excluded.</summary>
        public static IEnumerable<GameObject> AllObjects()
        {
            return objects.FindAll(go => go.InScene);
        }

        // ---- frames ----

        /// <summary>One frame: Start, Update, Invoke, coroutines, animations, LateUpdate, OnBecameVisible, OnGUI,
        /// then pending Destroy and LoadLevel.</summary>
        public static void RunFrame()
        {
            frame++;
            clock += FrameSeconds;
            Input.BeginFrame();
            List<MonoBehaviour> live = LiveBehaviours();
            foreach (MonoBehaviour mb in live)
                if (!mb.started && IsLive(mb)) { mb.started = true; CallLifecycle(mb, "Start"); }
            foreach (MonoBehaviour mb in live)
                if (mb.started && IsLive(mb)) CallLifecycle(mb, "Update");
            RunInvokes();
            RunCoroutines();
            Animation.Advance();
            foreach (MonoBehaviour mb in LiveBehaviours())
                if (mb.started && IsLive(mb)) CallLifecycle(mb, "LateUpdate");
            Renderer.CheckVisibility();
            GUI.inOnGUI = true;
            foreach (MonoBehaviour mb in LiveBehaviours())
                if (mb.started && IsLive(mb)) CallLifecycle(mb, "OnGUI");
            GUI.inOnGUI = false;
            GuiClick = null;
            FlushDestroys();
            if (pendingLoad != null) DoLoad();
            Input.EndFrame();
        }

        /// <summary>Frames until the simulated clock has advanced by seconds.</summary>
        public static void Run(float seconds)
        {
            double end = clock + seconds;
            while (clock < end - 1e-9) RunFrame();
        }

        /// <summary>A frame with mouse button 0 down on target (mousePosition = its screen point through Camera.main,
        /// or another active camera that sees it, else the screen centre; Physics.Raycast hits it), a held frame,
        /// then a frame with the button up, over releaseOn when given (a press dragged off). Pointer stays set
        /// afterwards.</summary>
        public static void Tap(GameObject target, GameObject releaseOn = null)
        {
            Pointer = target;
            TouchAt(ScreenPoint(target), releaseOn);
        }

        static Vector3 ScreenPoint(GameObject target)
        {
            Vector3 world = target.transform.position;
            Camera cam = Camera.main;
            if (cam == null || !cam.Sees(world))
                cam = Array.Find(Camera.allCameras, c => c.Sees(world));
            return cam != null ? cam.WorldToScreenPoint(world) : new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        }

        /// <summary>Presses, holds and releases mouse button 0 at a screen point (or over releaseOn), a frame each.</summary>
        public static void TouchAt(Vector3 p, GameObject releaseOn = null)
        {
            Input.mousePosition = new Vector3(p.x, p.y, 0);
            Input.SetMouse(true, true, false);
            RunFrame();
            Input.SetMouse(false, true, false);
            RunFrame();
            if (releaseOn != null)
            {
                Pointer = releaseOn;
                Input.mousePosition = ScreenPoint(releaseOn);
            }
            Input.SetMouse(false, false, true);
            RunFrame();
            Input.SetMouse(false, false, false);
        }

        /// <summary>Input.GetKeyDown(key) is true during exactly the next frame.</summary>
        public static void PressKey(KeyCode key) { Input.pendingKeys.Add(key); }

        // ---- life cycle ----

        static bool IsLive(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.awoken && mb.enabledFlag && mb.gameObject.Live;
        }

        static List<MonoBehaviour> LiveBehaviours()
        {
            var live = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                if (go.Live)
                    foreach (Component c in go.components)
                    {
                        var mb = c as MonoBehaviour;
                        if (mb != null && IsLive(mb)) live.Add(mb);
                    }
            return live;
        }

        internal static void Refresh(GameObject go, bool recursive)
        {
            if (building) return;
            foreach (Component c in go.components.ToArray()) Refresh(c);
            if (recursive)
                foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject, true);
        }

        /// <summary>Awake once the object is live; OnEnable / OnDisable as it becomes (in)active or (dis)abled.
        /// Deactivating the GameObject stops its coroutines.</summary>
        internal static void Refresh(Component c)
        {
            var mb = c as MonoBehaviour;
            if (building || mb == null || mb.destroyed) return;
            GameObject go = mb.gameObject;
            if (!mb.awoken && go.Live)
            {
                mb.awoken = true;
                CallLifecycle(mb, "Awake");
            }
            bool on = mb.awoken && !mb.destroyed && mb.enabledFlag && go.Live;
            if (on && !mb.onEnabled) { mb.onEnabled = true; CallLifecycle(mb, "OnEnable"); }
            else if (!on && mb.onEnabled) { mb.onEnabled = false; CallLifecycle(mb, "OnDisable"); }
            if (!go.activeInHierarchy) mb.StopAllCoroutines();
        }

        internal static void CallLifecycle(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, false, null);
            if (m == null) return;
            var routine = Call(mb, m, null) as IEnumerator;
            if (routine != null && name == "Start") mb.StartCoroutine(routine);
        }

        /// <summary>An instance method by name, private or inherited too, taking no argument, or one that fits value.</summary>
        internal static MethodInfo FindMethod(Type type, string name, bool withArg, object value)
        {
            Type argType = value == null ? null : value.GetType();
            var key = (type, name, withArg, argType);
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    bool fits = withArg
                        ? ps.Length == 1 && (argType == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsAssignableFrom(argType))
                        : ps.Length == 0;
                    if (fits) { found = m; break; }
                }
            methods[key] = found;
            return found;
        }

        /// <summary>Invokes m on mb; an exception is printed ("[exception] Type: message (Class.Method)") and swallowed.</summary>
        internal static object Call(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try { return m.Invoke(mb, args); }
            catch (TargetInvocationException e) { ShowException(e.InnerException, mb, m.Name); return null; }
        }

        static void ShowException(Exception e, MonoBehaviour mb, string method)
        {
            Show("exception", e.GetType().Name + ": " + e.Message + " (" + mb.GetType().Name + "." + method + ")");
        }

        static void RunInvokes()
        {
            foreach (PendingInvoke inv in invokes.ToArray())
            {
                if (!invokes.Contains(inv) || inv.due > clock + 1e-6) continue;
                if (inv.owner.destroyed || !inv.owner.Alive) { invokes.Remove(inv); continue; }
                if (inv.repeat > 0) inv.due += inv.repeat;
                else invokes.Remove(inv);
                MethodInfo m = FindMethod(inv.owner.GetType(), inv.methodName, false, null);
                if (m == null) Show("error", "Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.methodName + " couldn't be called.");
                else Call(inv.owner, m, null);
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.finished || co.steppedFrame == frame) continue;
                if (!co.owner.Alive || !co.owner.gameObject.activeInHierarchy) { co.finished = true; continue; }
                object wait = co.routine.Current;
                var nested = wait as Coroutine;
                var www = wait as WWW;
                bool ready = wait is WaitForSeconds ? clock >= co.resumeAt - 1e-6
                    : nested != null ? nested.finished
                    : www != null ? www.isDone
                    : true;
                if (ready) Step(co);
            }
            coroutines.RemoveAll(c => c.finished);
        }

        /// <summary>Runs the coroutine to its next yield; one that finishes resumes those waiting on it.</summary>
        internal static void Step(Coroutine co)
        {
            co.steppedFrame = frame;
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { ShowException(e, co.owner, co.methodName ?? "coroutine"); more = false; }
            if (!more)
            {
                co.finished = true;
                foreach (Coroutine w in co.waiters)
                    if (!w.finished && w.steppedFrame != frame && w.owner.Alive && w.owner.gameObject.activeInHierarchy) Step(w);
                return;
            }
            object wait = co.routine.Current;
            var seconds = wait as WaitForSeconds;
            if (seconds != null) co.resumeAt = clock + seconds.seconds;
            var nested = wait as Coroutine;
            if (nested != null && !nested.finished) nested.waiters.Add(co);
        }

        // ---- destruction ----

        static void FlushDestroys()
        {
            while (destroyQueue.Count > 0)
            {
                Object[] batch = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in batch) DestroyNow(o);
            }
        }

        static void DestroyNow(Object o)
        {
            var go = o as GameObject;
            var c = o as Component;
            if (go != null)
            {
                if (go.destroyed) return;
                var all = new List<GameObject>();
                Collect(go, all);
                foreach (GameObject g in all) foreach (Component k in g.components.ToArray()) Disable(k as MonoBehaviour);
                foreach (GameObject g in all) foreach (Component k in g.components.ToArray()) Destroyed(k as MonoBehaviour);
                foreach (GameObject g in all)
                {
                    g.destroyed = true;
                    foreach (Component k in g.components) k.destroyed = true;
                    objects.Remove(g);
                }
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            }
            else if (c != null && !c.destroyed && !(c is Transform))
            {
                Disable(c as MonoBehaviour);
                Destroyed(c as MonoBehaviour);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            invokes.RemoveAll(i => !i.owner.Alive);
        }

        static void Collect(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform child in go.transform.children) Collect(child.gameObject, all);
        }

        static void Disable(MonoBehaviour mb)
        {
            if (mb != null && mb.onEnabled) { mb.onEnabled = false; CallLifecycle(mb, "OnDisable"); }
        }

        static void Destroyed(MonoBehaviour mb)
        {
            if (mb != null && mb.awoken) CallLifecycle(mb, "OnDestroy");
        }
    }
}
