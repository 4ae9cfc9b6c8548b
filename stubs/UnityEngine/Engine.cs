// Stand-in for the Unity engine: the host loop (lifecycle messages, coroutines, Invoke, simulated time,
// scenes, Instantiate and Destroy) that the start drives frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static Action<string> Output = Console.WriteLine;
        /// Raised by Reset, so the plug-in stand-ins drop their state too.
        public static event Action Resetting;
        public static string DataPath = Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? "savedata";
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<string> sceneOrder = new List<string>();
        static List<GameObject> objects = new List<GameObject>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static List<InvokeEntry> invokes = new List<InvokeEntry>();
        static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static List<KeyValuePair<string, bool>> pendingLoads = new List<KeyValuePair<string, bool>>();
        static List<AsyncOperation> pendingAsync = new List<AsyncOperation>();
        static int composing;
        static float fixedAccum;
        internal static bool inFixed;

        class InvokeEntry { public MonoBehaviour mb; public string method; public float time, repeat; }

        public static void RegisterScene(string name, Action build) { if (!scenes.ContainsKey(name)) sceneOrder.Add(name); scenes[name] = build; }

        /// Wipes every object, coroutine, timer, input and time value: a fresh start of the program.
        public static void Reset()
        {
            foreach (var g in objects.ToArray()) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
            objects = new List<GameObject>(); coroutines = new List<Coroutine>(); invokes = new List<InvokeEntry>();
            destroyQueue = new List<KeyValuePair<Object, float>>(); pendingLoads = new List<KeyValuePair<string, bool>>(); pendingAsync = new List<AsyncOperation>();
            composing = 0; fixedAccum = 0; inFixed = false;
            Time.Reset(); Input.HostTouches.Clear(); Input.HostKeys.Clear(); PlayerPrefs.Reload(); Resources.Clear();
            Application.loadedLevelName = null; Application.loadedLevel = -1; Application.targetFrameRate = -1;
            Physics.Reset();
            Resetting?.Invoke();
        }

        public static GameObject Prefab(string name) { return new GameObject(name, true); }

        internal static void Register(GameObject g) { objects.Add(g); }
        /// The scenes whose objects are there now (those kept by DontDestroyOnLoad aside).
        public static string[] LoadedScenes { get { return SceneObjects().Where(g => !g.keep && g.transform.parent == null && g.sceneName != null).Select(g => g.sceneName).Distinct().ToArray(); } }
        internal static IEnumerable<GameObject> AllObjects() { return objects.Where(g => !g.destroyed); }
        internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => !g.destroyed && !g.IsAsset); }
        static IEnumerable<MonoBehaviour> LiveBehaviours()
        {
            return objects.ToArray().Where(g => !g.destroyed && !g.IsAsset && g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray());
        }

        /// Runs a builder with Awake/OnEnable held back, then wakes the new objects in creation order, as a scene load does.
        static void Compose(Action build)
        {
            int first = objects.Count;
            composing++;
            try { build(); } finally { composing--; }
            if (composing == 0) WakeFrom(first);
        }
        static void WakeFrom(int first)
        {
            foreach (var g in objects.Skip(first).ToArray()) if (!g.destroyed && !g.IsAsset && g.activeInHierarchy) Wake(g);
        }
        static void Wake(GameObject g)
        {
            foreach (var mb in g.components.OfType<MonoBehaviour>().ToArray())
            {
                if (mb.awoken || mb.destroyed || !g.activeInHierarchy) continue;
                mb.awoken = true;
                Call(mb, "Awake", null, false);
                if (mb.enabledFlag && !mb.destroyed && g.activeInHierarchy) Call(mb, "OnEnable", null, false);
            }
        }
        internal static void ComponentAdded(Component c)
        {
            if (composing > 0 || !(c is MonoBehaviour) || c.gameObject.IsAsset || !c.gameObject.activeInHierarchy) return;
            Wake(c.gameObject);
        }
        internal static void ActiveChanged(GameObject g, bool active)
        {
            if (g.IsAsset) return;
            foreach (var t in Descendants(g.transform))
            {
                var go = t.gameObject;
                if (go != g && !go.activeSelfFlag) continue;
                if (active)
                {
                    if (composing > 0) continue;
                    foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
                    {
                        if (!mb.awoken) Wake(go);
                        else if (mb.enabledFlag) Call(mb, "OnEnable", null, false);
                    }
                }
                else
                {
                    foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
                    {
                        if (mb.awoken && mb.enabledFlag) Call(mb, "OnDisable", null, false);
                        StopCoroutines(mb, c => true);
                    }
                }
            }
        }
        static IEnumerable<Transform> Descendants(Transform t)
        {
            yield return t;
            foreach (var c in t.children.ToArray()) if (c.gameObject.activeSelfFlag) foreach (var d in Descendants(c)) yield return d;
        }

        // ---- messages ----
        static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
        internal static MethodInfo FindMethod(Type type, string name, bool withArg)
        {
            string key = type.FullName + ":" + name + withArg;
            if (methodCache.TryGetValue(key, out var m)) return m;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && m == null; t = t.BaseType)
            {
                var ms = t.GetMethods(flags).Where(x => x.Name == name && x.GetParameters().Length <= 1).ToArray();
                m = ms.FirstOrDefault(x => x.GetParameters().Length == (withArg ? 1 : 0)) ?? ms.FirstOrDefault();
            }
            return methodCache[key] = m;
        }
        internal static bool Call(MonoBehaviour mb, string name, object arg, bool withArg)
        {
            var m = FindMethod(mb.GetType(), name, withArg);
            if (m == null) return false;
            try
            {
                var ps = m.GetParameters();
                Type pt = ps.Length == 1 ? ps[0].ParameterType : null;
                if (arg is AnimationEvent ev && pt != typeof(AnimationEvent))
                    arg = pt == typeof(string) ? ev.stringParameter : pt == typeof(float) ? ev.floatParameter : pt == typeof(int) ? ev.intParameter : (object)ev.objectReferenceParameter;
                object[] args = ps.Length == 0 ? null : new[] { arg ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
                var r = m.Invoke(mb, args);
                if (r is IEnumerator e) StartCoroutine(mb, e);
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
            return true;
        }
        /// Calls a public handler the way a wired button, slider or input field does.
        public static object Invoke(object target, string name, params object[] args)
        {
            var m = target.GetType().GetMethods().FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
            if (m == null) { Output("no public " + target.GetType().Name + "." + name + " taking " + args.Length + " argument(s)"); return null; }
            var ps = m.GetParameters();
            var conv = args.Select((a, i) => a is string s && ps[i].ParameterType != typeof(string) ? ConvertArg(s, ps[i].ParameterType) : a).ToArray();
            try { var r = m.Invoke(target, conv); if (r is IEnumerator e && target is MonoBehaviour mb) StartCoroutine(mb, e); return r; }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); return null; }
        }
        static object ConvertArg(string s, Type t)
        {
            if (t.IsEnum) return Enum.Parse(t, s, true);
            return Convert.ChangeType(s, t, System.Globalization.CultureInfo.InvariantCulture);
        }

        // ---- coroutines and Invoke ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method = null)
        {
            var co = new Coroutine { owner = owner, routine = routine, method = method };
            if (routine == null || (owner.gameObject != null && !owner.gameObject.activeInHierarchy))
            {
                // This stub logs a warning here, but Unity reports a coroutine started on an
                // inactive object as an error.
                if (routine != null) Debug.LogWarning("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                co.done = true;
                return co;
            }
            coroutines.Add(co);
            Advance(co);
            return co;
        }
        static void Advance(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception ex) { Debug.LogException(ex); more = false; }
            if (!more || co.done) { co.done = true; coroutines.Remove(co); return; }
            object y = co.routine.Current;
            co.wait = y; co.frame = Time.frameCount;
            if (y is WaitForSeconds w) co.until = Time.time + w.seconds;
            else if (y is IEnumerator nested) co.wait = StartCoroutine(co.owner, nested);
        }
        static bool Ready(Coroutine co, bool endOfFrame)
        {
            if (co.done) return false;
            object y = co.wait;
            if (y is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (co.frame == Time.frameCount) return false;
            if (y is WaitForSeconds) return Time.time >= co.until - 1e-5f;
            if (y is Coroutine c) return c.done;
            if (y is AsyncOperation a) return a.isDone;
            if (y is WWW www) return www.isDone;
            return true;
        }
        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in coroutines.ToArray()) if (Ready(co, endOfFrame)) Advance(co);
        }
        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            foreach (var co in coroutines.ToArray()) if (co.owner == (object)owner && match(co)) { co.done = true; coroutines.Remove(co); }
        }
        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat) { invokes.Add(new InvokeEntry { mb = mb, method = method, time = Time.time + time, repeat = repeat }); }
        internal static void CancelInvoke(MonoBehaviour mb, string method) { invokes.RemoveAll(i => i.mb == (object)mb && (method == null || i.method == method)); }
        internal static bool IsInvoking(MonoBehaviour mb, string method) { return invokes.Any(i => i.mb == (object)mb && i.method == method); }
        static void RunInvokes()
        {
            foreach (var i in invokes.ToArray())
            {
                if (i.mb.destroyed) { invokes.Remove(i); continue; }
                if (Time.time < i.time - 1e-5f || !invokes.Contains(i)) continue;
                if (i.repeat > 0) i.time += i.repeat; else invokes.Remove(i);
                Call(i.mb, i.method, null, false);
            }
        }

        // ---- the frame ----
        public static void Run(float seconds)
        {
            float end = Time.realtimeSinceStartup + seconds;
            while (Time.realtimeSinceStartup < end - 1e-4f) Step();
        }
        public static void Step()
        {
            Time.BeginFrame();
            foreach (var mb in LiveBehaviours())
                if (!mb.started && mb.awoken && mb.enabledFlag && !mb.destroyed && mb.gameObject.activeInHierarchy) { mb.started = true; Call(mb, "Start", null, false); }
            fixedAccum += Time.deltaTime;
            while (fixedAccum >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0)
            {
                fixedAccum -= Time.fixedDeltaTime;
                inFixed = true;
                foreach (var mb in LiveBehaviours()) if (mb.started && mb.enabledFlag && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "FixedUpdate", null, false);
                Physics.Step(Time.fixedDeltaTime, SceneObjects().Where(g => g.activeInHierarchy).ToList());
                inFixed = false;
            }
            foreach (var mb in LiveBehaviours()) if (mb.started && mb.enabledFlag && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "Update", null, false);
            RunInvokes();
            RunCoroutines(false);
            foreach (var a in Object.FindObjectsOfType<Animation>()) a.Advance(Time.deltaTime);
            foreach (var a in Object.FindObjectsOfType<Animator>()) a.Advance(Time.deltaTime);
            foreach (var mb in LiveBehaviours()) if (mb.started && mb.enabledFlag && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "LateUpdate", null, false);
            RunCoroutines(true);
            EndFrame();
        }
        static void EndFrame()
        {
            foreach (var d in destroyQueue.ToArray())
                if (d.Value <= Time.time + 1e-5f) { destroyQueue.Remove(d); DestroyNow(d.Key); }
            var loads = pendingLoads.ToArray();
            pendingLoads.Clear();
            foreach (var l in loads) LoadScene(l.Key, l.Value);
            foreach (var a in pendingAsync.ToArray())
                if (a.allowSceneActivation) { pendingAsync.Remove(a); LoadScene(a.scene, a.additive); a.isDone = true; }
        }

        // ---- scenes ----
        internal static void QueueLoad(string name, bool additive) { pendingLoads.Add(new KeyValuePair<string, bool>(name, additive)); }
        internal static AsyncOperation QueueAsync(string name, bool additive) { var a = new AsyncOperation { scene = name, additive = additive }; pendingAsync.Add(a); return a; }
        /// Loads a scene now: every root not kept by DontDestroyOnLoad goes (unless additive), the scene's builder composes the new one.
        public static void LoadScene(string name, bool additive = false)
        {
            if (!scenes.TryGetValue(name, out var build)) { Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings"); return; }
            if (!additive)
            {
                foreach (var g in SceneObjects().Where(g => g.transform.parent == null && !g.keep).ToArray()) DestroyNow(g);
                destroyQueue.RemoveAll(d => d.Key.destroyed);
                Application.loadedLevelName = name; Application.loadedLevel = sceneOrder.IndexOf(name);
            }
            int first = objects.Count;
            Compose(build);
            foreach (var g in objects.Skip(first)) g.sceneName = name;
            if (!additive) foreach (var mb in LiveBehaviours()) if (mb.awoken) Call(mb, "OnLevelWasLoaded", sceneOrder.IndexOf(name), true);
        }

        /// The program's end: OnApplicationQuit to every live behaviour and the prefs written.
        public static void Quit()
        {
            foreach (var mb in LiveBehaviours()) Call(mb, "OnApplicationQuit", null, false);
            PlayerPrefs.Save();
        }

        // ---- Destroy ----
        internal static void Destroy(Object obj, float t)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }
        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject g)
            {
                bool active = g.activeInHierarchy;
                foreach (var mb in g.components.OfType<MonoBehaviour>().ToArray()) EndBehaviour(mb, active);
                foreach (var c in g.transform.children.ToArray()) DestroyNow(c.gameObject);
                g.destroyed = true;
                foreach (var c in g.components) c.destroyed = true;
                if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
                objects.Remove(g);
            }
            else if (obj is Transform tr) DestroyNow(tr.gameObject);
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb && c.gameObject != null) EndBehaviour(mb, c.gameObject.activeInHierarchy);
                c.destroyed = true;
                c.gameObject?.components.Remove(c);
            }
            else obj.destroyed = true;
        }
        static void EndBehaviour(MonoBehaviour mb, bool active)
        {
            if (mb.awoken && active && mb.enabledFlag) Call(mb, "OnDisable", null, false);
            if (mb.awoken) Call(mb, "OnDestroy", null, false);
            StopCoroutines(mb, c => true);
            invokes.RemoveAll(i => i.mb == (object)mb);
        }

        // ---- Instantiate ----
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original is Component comp)
            {
                var copy = (GameObject)Clone(comp.gameObject, position, rotation);
                int index = comp.gameObject.components.IndexOf(comp);
                return copy.components[index];
            }
            if (!(original is GameObject src)) { var o = original.Copy(); o.destroyed = false; return o; }
            var map = new Dictionary<object, object>();
            int first = objects.Count;
            composing++;
            GameObject root;
            try
            {
                root = CopyTree(src, null, map);
                foreach (var pair in map.ToArray()) if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
                foreach (var pair in map.ToArray()) if (pair.Key is Transform from) CopyFields(from, (Component)pair.Value, map);
            }
            finally { composing--; }
            root.name = src.name + "(Clone)";
            if (position.HasValue) root.transform.position = position.Value;
            if (rotation.HasValue) root.transform.rotation = rotation.Value;
            if (composing == 0) WakeFrom(first);
            return root;
        }
        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            var g = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            g.activeSelfFlag = src.activeSelfFlag;
            map[src] = g; map[src.transform] = g.transform;
            if (parent != null) g.transform.SetParent(parent, false);
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.Attach(g);
                if (c is Behaviour b) ((Behaviour)n).enabledFlag = b.enabledFlag;
                g.components.Add(n);
                map[c] = n;
            }
            foreach (var ch in src.transform.children) CopyTree(ch.gameObject, g.transform, map);
            return g;
        }
        static readonly HashSet<Type> engineBases = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };
        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            bool engineType = from.GetType().Assembly == typeof(Engine).Assembly;
            for (Type t = from.GetType(); t != null && !engineBases.Contains(t) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.Name == "children" && from is Transform) continue;
                    if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (f.IsNotSerialized || f.IsInitOnly && !engineType) continue;
                    if (!engineType && !Serializable(f.FieldType)) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map));
                }
        }
        static bool Serializable(Type t)
        {
            // A field whose type is a delegate counts as serializable here, so Instantiate copies
            // such fields into the clone by reference. Unity's serializer skips plain delegate
            // fields, so in Unity the clone keeps the value its field initializer gave it.
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t)) return true;
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            // Dictionary<,> carries [Serializable], so it passes this test and clones get a deep
            // copy of dictionary fields. Unity does not serialize dictionaries and leaves such a
            // field at its initial value.
            return t.IsSerializable || t.Assembly == typeof(Engine).Assembly;
        }
        static object CopyValue(object v, Dictionary<object, object> map)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || v is Delegate) return v;
            if (v is Array arr)
            {
                var copy = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(CopyValue(arr.GetValue(i), map), i);
                return copy;
            }
            if (v is IList list && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(t);
                foreach (var item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            if (t.IsValueType || t.IsSerializable || t.Assembly == typeof(Engine).Assembly)
            {
                // Two fields that point to the same serializable object still share one copy in
                // the clone. Unity's default serialization (without SerializeReference) gives each
                // field its own copy.
                if (map.TryGetValue(v, out var done)) return done;
                var copy = t.IsValueType ? v : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
                if (!t.IsValueType) map[v] = copy;
                for (Type b = t; b != null && b != typeof(object) && b != typeof(ValueType); b = b.BaseType)
                    foreach (var f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(copy, CopyValue(f.GetValue(v), map));
                return copy;
            }
            return v;
        }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner; internal IEnumerator routine; internal string method;
        internal object wait; internal float until; internal int frame; internal bool done;
    }
    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public class AsyncOperation : YieldInstruction
    {
        internal string scene; internal bool additive;
        bool allow = true;
        public bool isDone { get; internal set; }
        /// <summary>
        /// Progress reads a fixed 0.9 until the load is done and then 1. In Unity it climbs from 0
        /// while the scene loads.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0.9f; } }
        /// <summary>
        /// Priority is stored but never read in this stub. Unity uses it to order pending async
        /// operations.
        /// </summary>
        public int priority;
        public bool allowSceneActivation { get { return allow; } set { allow = value; } }
    }
}
