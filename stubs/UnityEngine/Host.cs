// Stand-in for the Unity engine's player loop: messages found by name, held-back scene loads,
// prefabs and Instantiate, coroutines and yields, and UnityEngine.Host, the small API through which
// the example and the tests do the host's part (scenes, frames, input, taps).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    /// <summary>
    /// Unity's WaitUntil is a CustomYieldInstruction that can itself be iterated as an IEnumerator;
    /// here it is a plain class that nothing iterates, and only Ready in Host recognises it, by its
    /// type, when a coroutine yields it.
    /// </summary>
    public sealed class WaitUntil
    {
        internal Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal float until;
        internal int yieldFrame;
        internal bool stopped, done;
    }

    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Transform> roots = new List<Transform>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Rigidbody> bodies = new List<Rigidbody>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static int buildingPrefab, hold;
        internal static string pendingScene;
        internal static AsyncOperation pendingAsync;
        static bool inFrame;

        /// <summary>What the game asked of the platform: URLs opened, quits, analytics events, errors.</summary>
        public static readonly List<string> OpenedUrls = new List<string>();
        public static readonly List<string> AnalyticsEvents = new List<string>();
        public static readonly List<string> Errors = new List<string>();
        public static int QuitCount;
        public static string ActiveScene { get; private set; } = "";

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }
        public static void AddResource(string path, Object obj) { resources[path] = obj; }
        internal static Object Resource(string path) { resources.TryGetValue(path, out var o); return o; }

        /// <summary>Builds a prefab: the objects made inside never wake and no Find sees them.</summary>
        public static GameObject Prefab(string name, Action<GameObject> build)
        {
            buildingPrefab++;
            try { var root = new GameObject(name); build?.Invoke(root); return root; }
            finally { buildingPrefab--; }
        }

        // ---- messages ----
        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return methods[(type, name)] = m;
        }
        internal static bool Send(MonoBehaviour mb, string name)
        {
            var m = Method(mb.GetType(), name);
            if (m == null) return false;
            try
            {
                var r = m.Invoke(mb, null);
                if (r is IEnumerator e && mb.gameObject.activeInHierarchy) StartCoroutine(mb, e);
            }
            catch (TargetInvocationException ex) { Report(ex.InnerException); }
            return true;
        }
        internal static void Report(Exception ex)
        {
            Errors.Add(ex.ToString());
            Console.Error.WriteLine("Exception: " + ex);
        }

        /// <summary>Runs Awake/OnEnable/OnDisable for every component under go whose state changed.</summary>
        internal static void Refresh(GameObject go)
        {
            if (hold > 0 || go.isPrefab || go.destroyed) return;
            var all = new List<GameObject>();
            Flatten(go, all);
            foreach (var g in all)
                foreach (var c in g.components.ToArray())
                    if (c is MonoBehaviour mb) RefreshOne(mb);
        }
        static void Flatten(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (var c in go.transform.children.ToArray()) Flatten(c.gameObject, all);
        }
        static void RefreshOne(MonoBehaviour mb)
        {
            if (mb.destroyed) return;
            bool active = mb.gameObject.activeInHierarchy;
            if (active && !mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
            bool live = active && mb.enabled && !mb.destroyed;
            if (live && !mb.live) { mb.live = true; Send(mb, "OnEnable"); }
            else if (!live && mb.live) { mb.live = false; Send(mb, "OnDisable"); }
            if (!mb.gameObject.activeInHierarchy) StopCoroutines(mb);
        }
        static void WakeAll(List<GameObject> made)
        {
            foreach (var g in made)
                foreach (var c in g.components.ToArray())
                    if (c is MonoBehaviour mb) RefreshOne(mb);
        }

        // ---- scenes ----
        internal static void LoadScene(string name)
        {
            // An unregistered name throws here, whereas Unity logs an error and loads nothing.
            if (!scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not registered");
            // Unity finishes a LoadScene call on the next frame; here a call made outside Frame
            // loads at once, and a call made during a frame waits until that frame's destroy pass
            // is over.
            if (inFrame) { pendingScene = name; return; }
            DoLoad(name);
        }
        static void DoLoad(string name)
        {
            foreach (var root in roots.ToArray())
                if (!root.gameObject.keep) DestroyNow(root.gameObject);
            ActiveScene = name;
            int first = objects.Count;
            hold++;
            try { scenes[name](); }
            finally { hold--; }
            WakeAll(objects.GetRange(first, objects.Count - first));
        }

        // ---- Instantiate ----
        internal static Object Clone(Object original, Transform parent)
        {
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null) return (Object)CopyObject(original, new Dictionary<object, object>());
            var map = new Dictionary<object, object>();
            var made = new List<GameObject>();
            hold++;
            GameObject copy;
            try
            {
                copy = CloneTree(src, map, made);
                foreach (var pair in new List<KeyValuePair<object, object>>(map))
                    if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
                copy.name = src.name + "(Clone)";
                copy.transform.SetParent(parent, false);
            }
            finally { hold--; }
            WakeAll(made);
            return original is GameObject ? copy : (Object)map[original];
        }
        static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<GameObject> made)
        {
            var go = new GameObject(src.name) { tag = src.tag };
            go.activeSelfFlag = src.activeSelfFlag;
            made.Add(go);
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            ((RectTransform)go.transform).sizeDelta = ((RectTransform)src.transform).sizeDelta;
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(nc);
                map[c] = nc;
            }
            foreach (var child in src.transform.children)
                CloneTree(child.gameObject, map, made).transform.SetParent(go.transform, false);
            return go;
        }
        static bool Serialized(FieldInfo f, bool engine)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
            return engine || f.IsPublic || f.IsDefined(typeof(SerializeField));
        }
        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (var t = from.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Host).Assembly;
                foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (!Serialized(f, engine) || (engine && (f.Name == "awoken" || f.Name == "live" || f.Name == "started" || f.Name.Contains("gameObject")))) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }
        static object Remap(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (map.TryGetValue(v, out var m)) return m;
            if (v is Object || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
            if (v is Array a)
            {
                var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(Remap(a.GetValue(i), map), i);
                return na;
            }
            if (v is IList l && v.GetType().IsGenericType)
            {
                var nl = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in l) nl.Add(Remap(e, map));
                return nl;
            }
            // A field holding a game class that is not marked Serializable keeps the very same
            // reference in the clone, whereas Unity does not serialize such a field, so a Unity
            // clone keeps whatever its own constructor and field initializers gave it.
            if (v.GetType().IsValueType || !v.GetType().IsSerializable && v.GetType().Assembly != typeof(Host).Assembly) return v;
            return CopyObject(v, map);
        }
        static object CopyObject(object v, Dictionary<object, object> map)
        {
            var copy = Activator.CreateInstance(v.GetType(), true);
            map[v] = copy;
            for (var t = v.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsStatic && !f.IsInitOnly) f.SetValue(copy, Remap(f.GetValue(v), map));
            return copy;
        }

        // ---- destroy ----
        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (var c in go.components.ToArray()) DestroyNow(c);
                if (go.transform._parent != null) go.transform._parent.children.Remove(go.transform);
                roots.Remove(go.transform);
                objects.Remove(go);
                go.destroyed = true;
            }
            else if (obj is Component c)
            {
                if (c is Transform) { c.destroyed = true; return; }
                if (c is MonoBehaviour mb)
                {
                    if (mb.live) { mb.live = false; Send(mb, "OnDisable"); }
                    if (mb.awoken) Send(mb, "OnDestroy");
                    StopCoroutines(mb);
                    behaviours.Remove(mb);
                }
                if (c is Rigidbody rb) bodies.Remove(rb);
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }
        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var co in coroutines) if (co.owner == (object)owner) co.stopped = true;
        }
        static void Step(Coroutine co)
        {
            co.wait = null;
            while (!co.stopped && co.stack.Count > 0)
            {
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Report(ex); co.stopped = true; break; }
                if (co.stopped) break;
                if (!more) { co.stack.Pop(); continue; }
                var y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.wait = y ?? 0;
                co.yieldFrame = Time.frameCount;
                if (y is WaitForSeconds w) co.until = Time.time + w.seconds;
                return;
            }
            co.done = true;
        }
        static bool Ready(Coroutine co, bool endOfFrame, bool fixedStep)
        {
            switch (co.wait)
            {
                case WaitForEndOfFrame _: return endOfFrame;
                case WaitForFixedUpdate _: return fixedStep;
                case WaitForSeconds _: return !endOfFrame && !fixedStep && Time.time >= co.until;
                case WaitUntil u: return !endOfFrame && !fixedStep && Safe(u.predicate);
                case AsyncOperation op: return !endOfFrame && !fixedStep && op.isDone;
                case Coroutine c: return !endOfFrame && !fixedStep && (c.done || c.stopped);
                default: return !endOfFrame && !fixedStep;
            }
        }
        static bool Safe(Func<bool> f) { try { return f(); } catch (Exception ex) { Report(ex); return false; } }
        static void Resume(bool endOfFrame, bool fixedStep)
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.stopped || co.done || co.yieldFrame == Time.frameCount && !endOfFrame && !fixedStep) continue;
                if (Ready(co, endOfFrame, fixedStep)) Step(co);
            }
            coroutines.RemoveAll(c => c.stopped || c.done);
        }

        // ---- the frame ----
        /// <summary>One frame of 1/60 s real time: fixed steps, Update, coroutines, tweens, end of frame.</summary>
        public static void Frame()
        {
            inFrame = true;
            try
            {
                Time.frameCount++;
                Input.BeginFrame();
                // Every frame lasts exactly 1/60 s of unscaled time, whereas Unity's frame time
                // follows the real frame rate; with timeScale 1 and a fixedDeltaTime of 1/60, each
                // frame runs exactly one fixed step.
                Time.unscaledDeltaTime = 1f / 60f;
                Time.unscaledTime += Time.unscaledDeltaTime;
                float dt = Time.unscaledDeltaTime * Time.timeScale;
                foreach (var mb in behaviours.ToArray())
                    if (mb.live && !mb.started && !mb.destroyed) { mb.started = true; Send(mb, "Start"); }
                Time.frameTime += dt;
                while (Time.fixedTime + Time.fixedDeltaTime <= Time.frameTime + 1e-5f)
                {
                    Time.fixedTime += Time.fixedDeltaTime;
                    Time.inFixedStep = true;
                    foreach (var mb in behaviours.ToArray()) if (mb.live && mb.started) Send(mb, "FixedUpdate");
                    foreach (var rb in bodies.ToArray()) rb.Step(Time.fixedDeltaTime);
                    Time.inFixedStep = false;
                    Resume(false, true);
                }
                Time.deltaTime = dt;
                foreach (var mb in behaviours.ToArray()) if (mb.live && mb.started) Send(mb, "Update");
                Resume(false, false);
                foreach (var anim in Animator.all.ToArray()) anim.Tick();
                DG.Tweening.DOTween.Tick(dt, Time.unscaledDeltaTime);
                if (pendingAsync != null) pendingAsync.Advance();
                foreach (var mb in behaviours.ToArray()) if (mb.live && mb.started) Send(mb, "LateUpdate");
                Resume(true, false);
                foreach (var obj in destroyQueue.ToArray()) DestroyNow(obj);
                destroyQueue.Clear();
            }
            finally { inFrame = false; }
            if (pendingScene != null) { var s = pendingScene; pendingScene = null; DoLoad(s); }
        }
        public static void Run(float seconds) { for (int i = 0, n = (int)Math.Round(seconds * 60); i < n; i++) Frame(); }
        /// <summary>Runs frames until the condition holds, at most maxSeconds; says whether it held.</summary>
        public static bool RunUntil(Func<bool> condition, float maxSeconds = 30)
        {
            for (int i = 0, n = (int)Math.Round(maxSeconds * 60); i < n; i++)
            {
                if (condition()) return true;
                Frame();
            }
            return condition();
        }

        // ---- input ----
        public static void Press(float x, float y) { Input.next.position = new Vector3(x, y, 0); Input.next.pressed = true; }
        public static void Move(float x, float y) { Input.next.position = new Vector3(x, y, 0); }
        public static void Release() { Input.next.pressed = false; }
        public static void Key(KeyCode key) { Input.nextKeys.Add(key); }

        /// <summary>A click on the object: OnPointerClick to its IPointerClickHandler components.</summary>
        public static bool Tap(GameObject go)
        {
            if (!go || !go.activeInHierarchy) return false;
            var data = new PointerEventData(EventSystem.current);
            bool handled = false;
            // Only handlers on go itself get the click, and no raycast is made, so overlays never
            // block it; Unity's event system would send the click to the nearest parent with an
            // IPointerClickHandler when go has none.
            foreach (var h in go.GetComponents<IPointerClickHandler>())
            {
                if (h is Behaviour b && !b.isActiveAndEnabled) continue;
                handled = true;
                try { h.OnPointerClick(data); } catch (Exception ex) { Report(ex); }
            }
            return handled;
        }
        /// <summary>A drag over the object from one screen point to another.</summary>
        public static void Drag(GameObject go, Vector2 from, Vector2 to)
        {
            if (!go || !go.activeInHierarchy) return;
            var data = new PointerEventData(EventSystem.current) { position = from, pressPosition = from };
            try
            {
                // Unlike Tap and Unity's event system, this does not skip disabled Behaviours, so
                // a disabled handler still gets begin, drag and end; begin, drag and end all run
                // at once, with a single delta from `from` to `to`.
                foreach (var h in go.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(data);
                data.delta = to - from; data.position = to;
                foreach (var h in go.GetComponents<IDragHandler>()) h.OnDrag(data);
                foreach (var h in go.GetComponents<IEndDragHandler>()) h.OnEndDrag(data);
            }
            catch (Exception ex) { Report(ex); }
        }

        /// <summary>An active scene object by its path of names, e.g. "Canvas/Shop/Return".</summary>
        public static GameObject Find(string path)
        {
            var parts = path.Split('/');
            foreach (var root in roots.ToArray())
            {
                if (root.name != parts[0] || !root.gameObject.activeInHierarchy) continue;
                var found = Descend(root, parts, 1);
                if (found != null) return found.gameObject;
            }
            return null;
        }
        /// <summary>The active root objects, in order.</summary>
        public static GameObject[] Roots()
        {
            var list = new List<GameObject>();
            foreach (var r in roots) if (r.gameObject.activeSelf) list.Add(r.gameObject);
            return list.ToArray();
        }
        static Transform Descend(Transform t, string[] parts, int i)
        {
            if (i == parts.Length) return t;
            foreach (var c in t.children)
                if (c.name == parts[i] && c.gameObject.activeSelf)
                {
                    var f = Descend(c, parts, i + 1);
                    if (f != null) return f;
                }
            return null;
        }

        /// <summary>For tests: destroys every object and clears time, input, recorded calls (and prefs).</summary>
        public static void Reset(bool clearPrefs = true)
        {
            foreach (var root in roots.ToArray()) DestroyNow(root.gameObject);
            objects.Clear(); roots.Clear(); behaviours.Clear(); coroutines.Clear(); bodies.Clear();
            destroyQueue.Clear(); Animator.all.Clear();
            DG.Tweening.DOTween.KillAll();
            pendingScene = null; pendingAsync = null; ActiveScene = "";
            resources.Clear();
            if (clearPrefs) PlayerPrefs.DeleteAll();
            Time.Reset(); Input.Reset();
            OpenedUrls.Clear(); AnalyticsEvents.Clear(); Errors.Clear(); QuitCount = 0;
            Screen.width = 1080; Screen.height = 1920;
        }
    }
}
