// Stand-in for Unity's engine (UnityEngine): the player loop.
// Host is this stand-in's hook for the host program (a test or a runner), which Unity itself has
// no equivalent of: the host registers the scenes and prefabs that Unity would load from files,
// then calls Frame() once per frame; each call advances simulated time by DeltaTime and sends the
// messages in Unity's order (scene loads, Start, FixedUpdate steps, Invoke timers, Update, coroutines, OnGUI,
// end of frame). Nothing runs between calls, so runs are quick and repeatable.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Simulated seconds per Frame().</summary>
        public static float DeltaTime = 0.02f;
        public static RuntimePlatform Platform = RuntimePlatform.Android;
        public static int ScreenWidth = 1920, ScreenHeight = 1080;
        /// <summary>Folder of the PlayerPrefs file; setting it reads that folder's values.</summary>
        public static string PlayerPrefsFolder
        {
            get { return PlayerPrefs.folder; }
            set { PlayerPrefs.folder = value; PlayerPrefs.Reload(); }
        }
        /// <summary>Where Resources.Load finds text files; by default the first GameModels/Resources above the program.</summary>
        public static string ResourcesFolder = FindResources();
        /// <summary>Set by Application.Quit; Run stops on it.</summary>
        public static bool QuitRequested { get; internal set; }

        static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly Dictionary<string, Action> scenesByName = new Dictionary<string, Action>();
        static readonly Dictionary<int, Action> scenesByIndex = new Dictionary<int, Action>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly List<Load> loads = new List<Load>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static double now, levelLoadTime;
        static double fixedTime;

        class Timer { public double due; public Action action; public object owner; public string name; }
        class Load { public Action builder; public bool additive; public AsyncOperation op; }

        static string FindResources()
        {
            for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            {
                var path = Path.Combine(dir.FullName, "GameModels", "Resources");
                if (Directory.Exists(path)) return path;
            }
            return null;
        }

        public static void RegisterScene(string name, Action builder) { scenesByName[name] = builder; }

        public static void RegisterScene(int index, Action builder) { scenesByIndex[index] = builder; }

        /// <summary>Makes a prefab for Resources.Load and Instantiate: the object leaves the scene
        /// (no messages, not found by Find). With no object given, an empty one named so is made.</summary>
        public static GameObject RegisterPrefab(string name, GameObject prefab = null)
        {
            if (prefab == null) prefab = new GameObject(name, true);
            MakeAsset(prefab);
            prefabs[name] = prefab;
            return prefab;
        }

        /// <summary>The key reads as pressed (Input.GetKeyDown) during the next Frame().</summary>
        public static void PressKey(KeyCode key) { keysDown.Add(key); }

        /// <summary>Sends OnApplicationPause(paused) to every active script.</summary>
        public static void Pause(bool paused)
        {
            foreach (var mb in Behaviours()) Messages.Send(mb, "OnApplicationPause", false, paused);
        }

        /// <summary>Runs frames for the given simulated seconds, or until Application.Quit.</summary>
        public static void Run(float seconds)
        {
            double end = now + seconds - 1e-6;
            while (now < end && !QuitRequested) Frame();
        }

        /// <summary>Empties the world: destroys every object, forgets registrations, timers and
        /// coroutines, and sets time back to zero. PlayerPrefs are read again from their file.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToList())
                if (go && go.transform.parent == null) Object.Destroy(go);
            objects.Clear();
            routines.Clear();
            timers.Clear();
            loads.Clear();
            keysDown.Clear();
            GoogleIAB.Forget();
            scenesByName.Clear();
            scenesByIndex.Clear();
            prefabs.Clear();
            now = levelLoadTime = fixedTime = 0;
            Time.frameCount = 0;
            Time.deltaTime = 0;
            Time.fixedDeltaTime = 0.02f;
            QuitRequested = false;
            PlayerPrefs.Reload();
        }

        public static void Frame()
        {
            Time.frameCount++;
            Time.deltaTime = DeltaTime;
            now += DeltaTime;

            // A transfer that a coroutine waits for holds the simulated clock: the frame waits for its answer.
            foreach (var co in routines.ToList())
                if (!co.done && co.wait is WWW www) www.Wait();

            foreach (var load in loads.ToList())
            {
                loads.Remove(load);
                RunLoad(load);
            }

            foreach (var mb in Behaviours())
            {
                if (!mb.startPending || !mb.onState) continue;
                mb.startPending = false;
                mb.started = true;
                if (Messages.Send(mb, "Start") is IEnumerator routine) mb.StartCoroutine(routine);
            }

            while (fixedTime + Time.fixedDeltaTime <= now + 1e-6)
            {
                fixedTime += Time.fixedDeltaTime;
                foreach (var mb in Behaviours())
                    if (mb.onState && mb.started) Messages.Send(mb, "FixedUpdate");
                Resume(co => co.wait is WaitForFixedUpdate);
            }

            foreach (var t in timers.Where(t => t.due <= now + 1e-6).ToList())
            {
                timers.Remove(t);
                t.action();
            }

            foreach (var mb in Behaviours())
                if (mb.onState && mb.started) Messages.Send(mb, "Update");

            Resume(co => co.steppedFrame != Time.frameCount && co.Ready());

            foreach (var mb in Behaviours())
                if (mb.onState) Messages.Send(mb, "OnGUI");

            Resume(co => co.wait is WaitForEndOfFrame);

            keysDown.Clear();
        }

        static void Resume(Func<Coroutine, bool> ready)
        {
            foreach (var co in routines.ToList())
                if (!co.done && ready(co)) co.Step();
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine(owner, routine);
            owner.coroutines.Add(co);
            routines.Add(co);
            co.Step();
            return co;
        }

        internal static void Schedule(float delay, Action action, object owner = null, string name = null)
        {
            timers.Add(new Timer { due = now + delay, action = action, owner = owner, name = name });
        }

        internal static void CancelScheduled(object owner, string name)
        {
            timers.RemoveAll(t => t.owner == owner && (name == null || t.name == name));
        }

        internal static AsyncOperation LoadScene(object key, bool additive)
        {
            Action builder = null;
            if (key is int i) scenesByIndex.TryGetValue(i, out builder);
            else scenesByName.TryGetValue((string)key, out builder);
            var op = new AsyncOperation();
            if (builder == null)
            {
                Debug.LogError("Level '" + key + "' couldn't be loaded because it has not been registered with Host.RegisterScene");
                op.Complete();
                return op;
            }
            loads.Add(new Load { builder = builder, additive = additive, op = op });
            return op;
        }

        static void RunLoad(Load load)
        {
            if (!load.additive)
            {
                foreach (var go in objects.ToList())
                    if (go && go.transform.parent == null && !go.keepOnLoad) Object.Destroy(go);
                levelLoadTime = now;
            }
            load.builder();
            load.op.Complete();
        }

        internal static void Add(GameObject go) { objects.Add(go); }

        internal static void Remove(GameObject go) { objects.Remove(go); }

        internal static void MakeAsset(GameObject go)
        {
            go.isAsset = true;
            objects.Remove(go);
            foreach (var c in go.components)
                if (c is MonoBehaviour mb && mb.onState)
                    mb.onState = false;
            foreach (var child in go.transform.children) MakeAsset(child.gameObject);
        }

        /// <summary>Every object in the loaded scenes (not the prefabs), for a host that looks objects up.</summary>
        public static List<GameObject> Objects() { return LiveObjects(); }

        internal static List<GameObject> LiveObjects() { return objects.Where(o => !o.destroyed).ToList(); }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in LiveObjects())
                if (go.activeInHierarchy) list.AddRange(go.components.OfType<MonoBehaviour>());
            return list;
        }
    }

    // Unity messages are looked up by name on the script's class, public or private, inherited
    // included; the most derived declaration wins. Lookups are cached per type.
    internal static class Messages
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

        static MethodInfo Find(Type type, string name, int argc)
        {
            var key = (type, name, argc);
            if (cache.TryGetValue(key, out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argc);
            cache[key] = found;
            return found;
        }

        internal static object Send(MonoBehaviour target, string name, bool mustExist = false, params object[] args)
        {
            if (target.destroyed) return null;
            var method = Find(target.GetType(), name, args.Length);
            if (method == null)
            {
                if (mustExist) Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + name + " couldn't be called.");
                return null;
            }
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static object Send(MonoBehaviour target, string name) { return Send(target, name, false); }
    }
}
