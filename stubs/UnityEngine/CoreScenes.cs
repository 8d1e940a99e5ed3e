// Stand-in for Unity's SceneManager: the host registers a builder per scene (index and name) that creates the
// scene's root objects; a load runs at the start of the next frame: Single destroys the old scenes' objects (but
// DontDestroyOnLoad ones), the builder runs, the new objects wake, then sceneLoaded fires, before their Starts.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene : IEquatable<Scene>
    {
        internal int handle;
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
        /// <summary>
        /// Gives the scene's name, unlike Unity, where path is the scene asset's project path such
        /// as "Assets/Scenes/Name.unity".
        /// </summary>
        public string path => name;
        public bool isLoaded { get { var h = handle; return h != 0 && SceneManager.loaded.Any(s => s.handle == h); } }
        public bool IsValid() => handle != 0;
        public int rootCount => GetRootGameObjects().Length;
        public GameObject[] GetRootGameObjects() { var h = handle; return EngineLoop.Roots().Where(g => g.ownerScene.handle == h).ToArray(); }
        public static bool operator ==(Scene a, Scene b) => a.handle == b.handle;
        public static bool operator !=(Scene a, Scene b) => a.handle != b.handle;
        public bool Equals(Scene o) => handle == o.handle;
        public override bool Equals(object o) => o is Scene s && Equals(s);
        public override int GetHashCode() => handle;
        public override string ToString() => name;
    }

    public static class SceneManager
    {
        class Entry { public int index; public string name; public Action build; }
        static readonly List<Entry> registry = new List<Entry>();
        static Action<string> defaultBuilder;
        internal static readonly List<Scene> loaded = new List<Scene>();
        static readonly List<(AsyncOperation op, Entry entry, string name, LoadSceneMode mode)> pending = new List<(AsyncOperation, Entry, string, LoadSceneMode)>();
        static int nextHandle = 1;
        static Scene active, building;
        internal static readonly Scene DontDestroyScene = new Scene { handle = -1, name = "DontDestroyOnLoad", buildIndex = -1 };

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;

        /// <summary>Every scene load asked for, by name, in order (the host prints them, tests read them).</summary>
        public static readonly List<string> Requests = new List<string>();

        /// <summary>The host's part: the builder that creates a scene's root objects.</summary>
        public static void Register(int buildIndex, string name, Action build)
        {
            registry.RemoveAll(e => e.index == buildIndex || e.name == name);
            registry.Add(new Entry { index = buildIndex, name = name, build = build });
        }
        /// <summary>The host's part: the builder for a scene name that has no builder of its own.</summary>
        public static void RegisterDefault(Action<string> build) => defaultBuilder = build;

        internal static Scene CreationScene => building.IsValid() ? building : active.IsValid() ? active : EnsureActive();
        static Scene EnsureActive() { active = new Scene { handle = nextHandle++, name = "Untitled", buildIndex = -1 }; loaded.Add(active); return active; }

        public static int sceneCount => loaded.Count;
        public static int sceneCountInBuildSettings => registry.Count(e => e.index >= 0);
        /// <summary>
        /// While a builder runs, this returns the scene being built; with no scene loaded it
        /// creates and registers an "Untitled" scene. Unity only returns the current active scene.
        /// </summary>
        public static Scene GetActiveScene() => CreationScene;
        public static bool SetActiveScene(Scene s) { if (!s.isLoaded) return false; active = s; return true; }
        public static Scene GetSceneAt(int i) => loaded[i];
        public static Scene GetSceneByName(string name) => loaded.FirstOrDefault(s => s.name == name);
        public static Scene GetSceneByBuildIndex(int i) => loaded.FirstOrDefault(s => s.buildIndex == i);

        public static void LoadScene(int index) => LoadSceneAsync(index, LoadSceneMode.Single);
        public static void LoadScene(int index, LoadSceneMode mode) => LoadSceneAsync(index, mode);
        public static void LoadScene(string name) => LoadSceneAsync(name, LoadSceneMode.Single);
        public static void LoadScene(string name, LoadSceneMode mode) => LoadSceneAsync(name, mode);
        public static AsyncOperation LoadSceneAsync(int index) => LoadSceneAsync(index, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(string name) => LoadSceneAsync(name, LoadSceneMode.Single);
        public static AsyncOperation LoadSceneAsync(int index, LoadSceneMode mode)
        {
            var e = registry.FirstOrDefault(x => x.index == index);
            return Queue(e, e?.name ?? index.ToString(), mode);
        }
        public static AsyncOperation LoadSceneAsync(string name, LoadSceneMode mode)
        {
            var e = registry.FirstOrDefault(x => x.name == name);
            return Queue(e, name, mode);
        }
        static AsyncOperation Queue(Entry e, string name, LoadSceneMode mode)
        {
            Requests.Add(name);
            if (e == null && defaultBuilder == null)
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return null;
            }
            var op = new AsyncOperation { progress = 0.9f };
            pending.Add((op, e, name, mode));
            return op;
        }

        public static AsyncOperation UnloadSceneAsync(string name) => UnloadSceneAsync(GetSceneByName(name));
        public static AsyncOperation UnloadSceneAsync(int index) => UnloadSceneAsync(GetSceneByBuildIndex(index));
        /// <summary>
        /// The scene's objects are destroyed and the operation completed before this returns,
        /// unlike Unity, which unloads over later frames.
        /// </summary>
        public static AsyncOperation UnloadSceneAsync(Scene s)
        {
            var op = new AsyncOperation();
            Unload(s);
            op.Complete();
            return op;
        }
        static void Unload(Scene s)
        {
            if (!s.IsValid()) return;
            foreach (var g in s.GetRootGameObjects()) EngineLoop.DestroyNow(g);
            loaded.RemoveAll(x => x.handle == s.handle);
            if (active == s) active = loaded.FirstOrDefault();
            sceneUnloaded?.Invoke(s);
        }

        internal static void ProcessPending()
        {
            foreach (var p in pending.ToList())
            {
                if (!p.op.allowSceneActivation) continue;
                pending.Remove(p);
                if (p.mode == LoadSceneMode.Single)
                    foreach (var s in loaded.ToList()) Unload(s);
                var scene = new Scene { handle = nextHandle++, name = p.name, buildIndex = p.entry?.index ?? -1 };
                loaded.Add(scene);
                if (p.mode == LoadSceneMode.Single || !active.IsValid()) active = scene;
                building = scene;
                EngineLoop.BeginBatch();
                try
                {
                    if (p.entry != null) p.entry.build(); else defaultBuilder(p.name);
                    Inspector.FillPending();
                }
                catch (Exception ex) { Debug.LogException(ex); }
                finally { building = default; EngineLoop.EndBatch(); }
                p.op.Complete();
                try { sceneLoaded?.Invoke(scene, p.mode); }
                catch (Exception ex) { Debug.LogException(ex); }
            }
        }

        internal static void ResetScenes()
        {
            loaded.Clear(); pending.Clear(); Requests.Clear();
            active = building = default;
        }
    }
}
