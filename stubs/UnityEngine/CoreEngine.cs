// Stand-in for Unity's player loop: the frame loop that the host runs (EngineLoop.Frame), the MonoBehaviour
// messages, coroutines, Invoke, end-of-frame Destroy, and the cloning that Instantiate does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        /// <summary>Raised each frame before Update (physics and triggers).</summary>
        public static event Action OnFixedStep;
        /// <summary>Raised each frame after Update and the coroutines, before LateUpdate (tweens).</summary>
        public static event Action OnAfterUpdate;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly List<(Object obj, float at)> delayedDestroy = new List<(Object, float)>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int batchDepth;
        static readonly List<Component> batched = new List<Component>();

        class InvokeEntry { public MonoBehaviour owner; public string method; public float at, repeat; }

        internal static void Register(GameObject go) => objects.Add(go);
        internal static IEnumerable<GameObject> AllObjects() => objects.Where(g => !g.destroyed).ToList();
        internal static IEnumerable<GameObject> Roots() => objects.Where(g => !g.destroyed && g.tf.parentTf == null).ToList();
        internal static int RootIndex(GameObject go) => Roots().Where(g => g.ownerScene == go.ownerScene).ToList().IndexOf(go);

        internal static IEnumerable<Object> Find(Type t, bool includeInactive)
        {
            if (t == typeof(GameObject)) return AllObjects().Where(g => includeInactive || g.activeInHierarchy);
            return objects.Where(g => !g.destroyed && (includeInactive || g.activeInHierarchy))
                .SelectMany(g => g.components.Where(c => !c.destroyed && t.IsInstanceOfType(c))).ToList();
        }

        // ---- batches: objects made by a scene build or Instantiate wake together once all exist ----
        public static void BeginBatch() => batchDepth++;
        public static void EndBatch()
        {
            if (--batchDepth > 0) return;
            var list = batched.ToList();
            batched.Clear();
            foreach (var c in list)
                if (c is MonoBehaviour mb && !mb.destroyed && mb.go.activeInHierarchy && !mb.go.IsAsset) Wake(mb);
        }

        internal static void ComponentAdded(Component c)
        {
            if (c.go.IsAsset) return;
            if (batchDepth > 0) { batched.Add(c); return; }
            if (c is MonoBehaviour mb && mb.go.activeInHierarchy) Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake", null);
            }
            if (mb.enabled && !mb.enabledCalled && !mb.destroyed && mb.go.activeInHierarchy)
            {
                mb.enabledCalled = true;
                Call(mb, "OnEnable", null);
                if (!mb.started && !pendingStart.Contains(mb)) pendingStart.Add(mb);
            }
        }

        internal static void ActivationChanged(GameObject go, bool active)
        {
            if (go.IsAsset || batchDepth > 0) return;
            foreach (var t in go.tf.SelfAndDescendants())
            {
                if (t.go.activeInHierarchy != active) continue;
                foreach (var mb in t.go.components.OfType<MonoBehaviour>().ToList())
                {
                    if (mb.destroyed) continue;
                    if (active) Wake(mb);
                    else Sleep(mb);
                }
            }
        }

        static void Sleep(MonoBehaviour mb)
        {
            coroutines.RemoveAll(c => c.owner == mb);
            if (!mb.enabledCalled) return;
            mb.enabledCalled = false;
            Call(mb, "OnDisable", null);
        }

        internal static void EnabledChanged(Behaviour b, bool value)
        {
            if (!(b is MonoBehaviour mb) || mb.go == null || mb.go.IsAsset || batchDepth > 0 || !mb.go.activeInHierarchy) return;
            if (value) Wake(mb);
            else if (mb.enabledCalled) { mb.enabledCalled = false; Call(mb, "OnDisable", null); }
        }

        // ---- messages by name, as Unity calls them ----
        static MethodInfo Method(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name + args), out var m)) return m;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args && !x.IsGenericMethodDefinition);
                if (m != null) break;
            }
            methods[(type, name + args)] = m;
            return m;
        }

        public static object Call(object target, string name, object arg)
        {
            var m = Method(target.GetType(), name, 1);
            object[] args = new[] { arg };
            if (m == null || arg == null && Method(target.GetType(), name, 0) != null) { m = Method(target.GetType(), name, 0); args = null; }
            if (m == null) return null;
            try
            {
                var r = m.Invoke(target, args);
                // An Awake that returns an IEnumerator is run as a coroutine here, whereas in
                // Unity Awake cannot act as a coroutine; Start can act as one in both.
                if (r is IEnumerator e && target is MonoBehaviour mb && (name == "Start" || name == "OnEnable" || name == "Awake")) return mb.StartCoroutine(e);
                return r;
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); return null; }
        }

        // ---- the frame ----
        public static void Frame()
        {
            Time.Advance();
            SceneManager.ProcessPending();
            RunStarts();
            // The fixed step runs exactly once per frame here, before Update, and this loop sends
            // no FixedUpdate message itself; Unity runs FixedUpdate on its fixed timestep, which
            // can be zero or several times in one frame.
            Guard(OnFixedStep);
            MouseMessages();
            RunInvokes();
            foreach (var mb in Behaviours())
                if (mb.started && mb.isActiveAndEnabled && !mb.destroyed) Call(mb, "Update", null);
            RunCoroutines(false);
            Guard(OnAfterUpdate);
            foreach (var mb in Behaviours())
                if (mb.started && mb.isActiveAndEnabled && !mb.destroyed) Call(mb, "LateUpdate", null);
            RunCoroutines(true);
            ProcessDestroys();
            Input.EndFrame();
        }

        static GameObject mouseTarget;
        // OnMouseDown / OnMouseDrag / OnMouseUp / OnMouseUpAsButton to the collider under the mouse, through the main camera, as Unity sends them.
        static void MouseMessages()
        {
            // Only OnMouseDown, OnMouseDrag, OnMouseUp and OnMouseUpAsButton are sent here, and
            // only for the left button; Unity also sends OnMouseEnter, OnMouseOver and OnMouseExit
            // as the pointer moves over colliders.
            if (!Input.GetMouseButtonDown(0) && !Input.GetMouseButtonUp(0))
            {
                // Each frame the button stays held after the press, to the pressed collider.
                if (Input.GetMouseButton(0) && mouseTarget != null) mouseTarget.SendMessage("OnMouseDrag", SendMessageOptions.DontRequireReceiver);
                return;
            }
            var cam = Camera.main;
            GameObject hit = cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out var info) ? info.collider.gameObject : null;
            if (Input.GetMouseButtonDown(0))
            {
                mouseTarget = hit;
                if (hit != null) hit.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
            }
            if (Input.GetMouseButtonUp(0) && mouseTarget != null)
            {
                var target = mouseTarget;
                mouseTarget = null;
                target.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
                if (target == hit) target.SendMessage("OnMouseUpAsButton", SendMessageOptions.DontRequireReceiver);
            }
        }

        public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }

        static void Guard(Action a)
        {
            if (a == null) return;
            foreach (Action h in a.GetInvocationList())
            {
                try { h(); }
                catch (Exception ex) { Debug.LogException(ex); }
            }
        }

        static List<MonoBehaviour> Behaviours()
            => objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static void RunStarts()
        {
            while (pendingStart.Count > 0)
            {
                var list = pendingStart.ToList();
                pendingStart.Clear();
                foreach (var mb in list)
                {
                    if (mb.destroyed || mb.started || !mb.isActiveAndEnabled) continue;
                    mb.started = true;
                    Call(mb, "Start", null);
                }
            }
        }

        static void RunInvokes()
        {
            foreach (var e in invokes.ToList())
            {
                if (!invokes.Contains(e)) continue;
                if (e.owner.destroyed) { invokes.Remove(e); continue; }
                if (Time.time < e.at) continue;
                if (e.repeat < 0) invokes.Remove(e);
                else e.at += Math.Max(e.repeat, 0.0001f);
                Call(e.owner, e.method, null);
            }
        }
        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat) => invokes.Add(new InvokeEntry { owner = mb, method = method, at = Time.time + time, repeat = repeat });
        internal static void CancelInvoke(MonoBehaviour mb, string method) => invokes.RemoveAll(e => e.owner == mb && (method == null || e.method == method));
        internal static bool IsInvoking(MonoBehaviour mb, string method) => invokes.Any(e => e.owner == mb && (method == null || e.method == method));

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (!owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, root = routine };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutine(MonoBehaviour owner, Coroutine c, IEnumerator routine)
        {
            foreach (var x in coroutines.Where(x => x.owner == owner && (x == c || x.root == routine)).ToList()) Finish(x);
        }
        internal static void StopCoroutines(MonoBehaviour owner, string method)
        {
            foreach (var x in coroutines.Where(x => x.owner == owner && (method == null || x.root.GetType().Name.Contains("<" + method + ">"))).ToList()) Finish(x);
        }
        static void Finish(Coroutine c) { c.done = true; coroutines.Remove(c); }

        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                var top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); Finish(c); return; }
                if (c.done) return;
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { Finish(c); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { c.stack.Push(nested); continue; }
                c.wait = y;
                c.frame = Time.frameCount;
                c.resumeAt = y is WaitForSeconds w ? Time.time + w.seconds : 0;
                return;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var c in coroutines.ToList())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { Finish(c); continue; }
                if (endOfFrame != c.wait is WaitForEndOfFrame) continue;
                if (Ready(c)) Step(c);
            }
        }

        static bool Ready(Coroutine c)
        {
            switch (c.wait)
            {
                case WaitForEndOfFrame _: return true;
                case WaitForSeconds _: return Time.time >= c.resumeAt;
                case CustomYieldInstruction cy: return !cy.keepWaiting;
                case Coroutine other: return other.done;
                case AsyncOperation op: return op.isDone;
                // WaitForFixedUpdate has no case of its own here, so it resumes on the next frame
                // like yield null; Unity resumes it after the next fixed physics step.
                default: return c.frame < Time.frameCount;
            }
        }

        // ---- destroy ----
        internal static void QueueDestroy(Object o) { if (!o.destroyPending) { o.destroyPending = true; pendingDestroy.Add(o); } }
        internal static void DelayedDestroy(Object o, float t) => delayedDestroy.Add((o, Time.time + t));

        static void ProcessDestroys()
        {
            foreach (var d in delayedDestroy.Where(d => Time.time >= d.at).ToList()) { delayedDestroy.Remove(d); Object.Destroy(d.obj); }
            while (pendingDestroy.Count > 0)
            {
                var list = pendingDestroy.ToList();
                pendingDestroy.Clear();
                foreach (var o in list) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            switch (o)
            {
                case Transform t: Debug.LogError("Can't destroy Transform component of '" + t.name + "'."); return;
                case GameObject g:
                    var all = g.tf.SelfAndDescendants().ToList();
                    foreach (var t in all)
                        foreach (var mb in t.go.components.OfType<MonoBehaviour>().ToList())
                            if (mb.enabledCalled) { mb.enabledCalled = false; Call(mb, "OnDisable", null); }
                    foreach (var t in all)
                        foreach (var mb in t.go.components.OfType<MonoBehaviour>().ToList())
                            if (mb.awoken && !mb.destroyed) { mb.destroyed = true; Call(mb, "OnDestroy", null); }
                    g.tf.parentTf?.children.Remove(g.tf);
                    g.tf.parentTf = null;
                    foreach (var t in all)
                    {
                        foreach (var c in t.go.components) c.destroyed = true;
                        t.go.destroyed = true;
                        objects.Remove(t.go);
                        coroutines.RemoveAll(x => x.owner.go == t.go);
                        invokes.RemoveAll(x => x.owner.go == t.go);
                    }
                    return;
                case MonoBehaviour mb:
                    if (mb.enabledCalled) { mb.enabledCalled = false; Call(mb, "OnDisable", null); }
                    if (mb.awoken) Call(mb, "OnDestroy", null);
                    Detach(mb);
                    return;
                case Component c: Detach(c); return;
                default: o.destroyed = true; return;
            }
        }
        static void Detach(Component c)
        {
            c.destroyed = true;
            c.go?.components.Remove(c);
            coroutines.RemoveAll(x => x.owner == c);
            invokes.RemoveAll(x => x.owner == c);
        }

        /// <summary>Destroys every object, DontDestroyOnLoad ones too, and forgets all pending work (tests start anew with it).</summary>
        public static void Reset()
        {
            foreach (var g in Roots()) DestroyNow(g);
            objects.Clear(); pendingStart.Clear(); pendingDestroy.Clear(); delayedDestroy.Clear();
            coroutines.Clear(); invokes.Clear(); batched.Clear(); batchDepth = 0;
            SceneManager.ResetScenes();
        }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int frame;
        internal float resumeAt;
        internal bool done;
    }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }
    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float until = -1;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                if (until < 0) until = Time.realtimeSinceStartup + waitTime;
                return Time.realtimeSinceStartup < until;
            }
        }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => predicate();
    }

    /// <summary>Instantiate: clones a hierarchy and points the references inside it at the clones, as Unity does.</summary>
    static class Cloner
    {
        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays, (Vector3 p, Quaternion r)? at)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                foreach (var f in AllFields(original.GetType(), typeof(Object))) f.SetValue(copy, f.GetValue(original));
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            EngineLoop.BeginBatch();
            try
            {
                var scene = parent != null ? parent.gameObject.ownerScene : SceneManager.CreationScene;
                var root = CloneTree(src, scene, map);
                root.name = src.name + "(Clone)";
                foreach (var pair in map.ToList())
                    if (pair.Key is Component a && !(a is Transform)) CopyFields(a, (Component)pair.Value, map);
                if (at.HasValue)
                {
                    root.tf.SetParent(parent, false);
                    root.tf.position = at.Value.p;
                    root.tf.rotation = at.Value.r;
                }
                else root.tf.SetParent(parent, worldPositionStays);
            }
            finally { EngineLoop.EndBatch(); }
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Scene scene, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name, false) { layer = src.layer, tag = src.tag, activeSelfFlag = src.activeSelfFlag, isStatic = src.isStatic };
            g.ownerScene = scene;
            EngineLoop.Register(g);
            map[src] = g;
            if (src.tf is RectTransform) g.AddComponent(typeof(RectTransform));
            g.tf.CopyValues(src.tf);
            map[src.tf] = g.tf;
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                g.Attach(n);
                map[c] = n;
            }
            foreach (var child in src.tf.children)
            {
                var cg = CloneTree(child.go, scene, map);
                cg.tf.parentTf = g.tf;
                g.tf.children.Add(cg.tf);
            }
            return g;
        }

        static void CopyFields(Component a, Component b, Dictionary<Object, Object> map)
        {
            if (a is Behaviour ba) ((Behaviour)b).enabled = ba.enabled;
            bool stub = a.GetType().Assembly == typeof(Object).Assembly;
            foreach (var f in stub ? AllFields(a.GetType(), typeof(Behaviour)) : Serializer.SerializedFields(a.GetType()))
            {
                // Delegate and UnityEvent fields are not copied here, so a clone's UnityEvents
                // keep the values the new component was built with; Unity's Instantiate copies
                // serialized UnityEvents, persistent listeners included.
                if (typeof(Delegate).IsAssignableFrom(f.FieldType) || f.FieldType.Namespace == "UnityEngine.Events") continue;
                f.SetValue(b, Copy(f.GetValue(a), map, stub));
            }
            EngineLoop.ComponentAdded(b);
        }

        internal static IEnumerable<FieldInfo> AllFields(Type t, Type stop)
        {
            for (; t != null && t != stop && t != typeof(Component) && t != typeof(Object) && t != typeof(MonoBehaviour) && t != typeof(Behaviour); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly) yield return f;
        }

        static object Copy(object v, Dictionary<Object, Object> map, bool shallowOthers)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                case Array arr:
                    var na = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
                    for (int i = 0; i < arr.Length; i++) na.SetValue(Copy(arr.GetValue(i), map, shallowOthers), i);
                    return na;
            }
            var t = v.GetType();
            if (t.IsValueType) return v;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var x in (IList)v) nl.Add(Copy(x, map, shallowOthers));
                return nl;
            }
            if (shallowOthers || !t.IsSerializable || t.GetConstructor(Type.EmptyTypes) == null) return v;
            var n = Activator.CreateInstance(t);
            foreach (var f in Serializer.SerializedFields(t)) f.SetValue(n, Copy(f.GetValue(v), map, false));
            return n;
        }
    }
}
