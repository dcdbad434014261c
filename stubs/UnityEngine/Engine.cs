// Stand-in for Unity's player loop: the loaded scene, lazy components with the Inspector's defaults,
// Instantiate, Destroy, frames on a simulated clock, coroutines, Invoke, scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float Step = 1f / 30f;
        public static Action<string> Output = Console.WriteLine;
        /// <summary>Builds a scene by name (the host's scene table); false if there is no such scene.</summary>
        public static Func<string, bool> SceneBuilder = n => false;
        /// <summary>The host's prefab table: lays the prefab out on the object given (given none, only answers); false for a prefab not in it.</summary>
        public static Func<string, GameObject, bool> PrefabTable = (n, go) => false;
        public static event Action Tick;
        public static bool QuitRequested;

        internal static readonly List<GameObject> s_roots = new List<GameObject>();
        internal static readonly HashSet<GameObject> s_keep = new HashSet<GameObject>();
        internal static readonly List<Object> s_toDestroy = new List<Object>();
        internal static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        internal static readonly List<Timed> s_invokes = new List<Timed>();
        internal static string s_scene = "", s_pendingScene;

        internal class Timed { public MonoBehaviour owner; public string method; public Action action; public float at, rate; }

        public static void Print(string s) => Output(s);
        public static void PrintException(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Print(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        public static void Reset()
        {
            foreach (var g in s_roots.ToList()) DestroyNow(g);
            s_roots.Clear(); s_keep.Clear(); s_toDestroy.Clear(); s_coroutines.Clear(); s_invokes.Clear();
            s_pendingScene = null; s_scene = ""; QuitRequested = false;
            Time.time = 0; Time.frameCount = 0;
            Resources.s_cache.Clear();
            PlayerPrefs.s_file = null;
            Input.s_down.Clear();
        }

        public static void LoadScene(string name) { s_pendingScene = name; }
        public static string SceneName => s_scene;
        public static List<GameObject> Roots() => s_roots.Where(g => !g.m_destroyed).ToList();
        internal static void LoadSceneNow(string name)
        {
            // Objects are destroyed and the scene name switched before the builder is asked, so an
            // unknown scene leaves an empty scene, while Unity only logs the error and keeps the
            // current one.
            foreach (var g in s_roots.Where(g => !s_keep.Contains(g)).ToList()) DestroyNow(g);
            s_scene = name;
            if (!SceneBuilder(name)) Print("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
        }

        public static void After(float t, Action a) => s_invokes.Add(new Timed { action = a, at = Time.time + t, rate = -1 });

        /// <summary>Runs one frame: Starts, Updates, Invokes, coroutines, tweens, then Destroy and scene loading.</summary>
        public static void Frame()
        {
            // Each frame moves the clock by exactly Step, 1/30 s, unlike Unity, where deltaTime
            // follows the time the last frame really took.
            Time.deltaTime = Step;
            Time.time += Step;
            Time.frameCount++;
            var all = Behaviours().ToList();
            foreach (var b in all)
                if (!b.m_destroyed && !b.m_started && b.isActiveAndEnabled)
                {
                    b.m_started = true;
                    if (Call(b, "Start") is IEnumerator e) b.StartCoroutine(e);
                }
            foreach (var b in all)
                if (!b.m_destroyed && b.m_started && b.isActiveAndEnabled) Call(b, "Update");
            foreach (var i in s_invokes.Where(i => i.at <= Time.time + 1e-4f).ToList())
            {
                if (i.rate > 0) i.at += i.rate; else s_invokes.Remove(i);
                if (i.action != null) Guard(i.action);
                else if (!i.owner.m_destroyed) Call(i.owner, i.method);
                else s_invokes.Remove(i);
            }
            foreach (var c in s_coroutines.ToList()) Resume(c);
            s_coroutines.RemoveAll(c => c.m_done || c.m_stopped);
            Guard(() => Tick?.Invoke());
            Input.s_down.Clear();
            foreach (var o in s_toDestroy.ToList()) DestroyNow(o);
            s_toDestroy.Clear();
            if (s_pendingScene != null) { var n = s_pendingScene; s_pendingScene = null; LoadSceneNow(n); }
        }

        public static void Run(float seconds)
        {
            for (int i = 0, n = Mathf.RoundToInt(seconds / Step); i < n && !QuitRequested; i++) Frame();
        }

        static void Guard(Action a) { try { a(); } catch (Exception e) { PrintException(e); } }

        // ---- hierarchy ----
        internal static IEnumerable<GameObject> AllObjects() => s_roots.ToList().SelectMany(r => Tree(r.transform)).Select(t => t.gameObject).Where(g => !g.m_destroyed);
        static IEnumerable<Transform> Tree(Transform t) => new[] { t }.Concat(t.m_children.ToList().SelectMany(Tree));
        static IEnumerable<MonoBehaviour> Behaviours() => AllObjects().SelectMany(g => g.m_components.OfType<MonoBehaviour>());
        internal static IEnumerable<T> Search<T>(Transform t, bool inactive) =>
            Tree(t).Where(x => inactive || x.gameObject.activeInHierarchy).SelectMany(x => x.gameObject.m_components.OfType<T>());

        internal static GameObject Find(string path)
        {
            var parts = path.TrimStart('/').Split(new[] { '/' }, 2);
            // Unlike Unity's GameObject.Find, which gives null for a name no active object has,
            // inactive objects match here too, and an unknown name yields a new object of that
            // name rather than null.
            var go = s_roots.LastOrDefault(g => g.name == parts[0] && !g.m_destroyed)
                     ?? AllObjects().FirstOrDefault(g => g.name == parts[0]) ?? new GameObject(parts[0], false);
            if (parts.Length == 1) return go;
            // an object made from a prefab of the table is not part of the scene: there only once instantiated
            var names = parts[1].Split('/');
            Transform t = go.transform;
            foreach (var n in names) t = t?.m_children.Find(c => c.name == n && !c.m_destroyed);
            return t == null && PrefabTable(names.Last(), null) ? null : go.transform.Find(parts[1]).gameObject;
        }

        internal static void DestroyNow(Object o)
        {
            if (o == null) return;
            if (o is GameObject g)
            {
                foreach (var t in Tree(g.transform).ToList())
                {
                    foreach (var c in t.gameObject.m_components) c.m_destroyed = true;
                    t.gameObject.m_destroyed = true;
                }
                if (g.transform.m_parent != null) g.transform.m_parent.m_children.Remove(g.transform);
                s_roots.Remove(g); s_keep.Remove(g);
            }
            else if (o is Transform) DestroyNow(((Component)o).gameObject);
            else if (o is Component c) { c.m_destroyed = true; c.m_go.m_components.Remove(c); }
            s_coroutines.RemoveAll(c => c.m_owner.m_destroyed);
            s_invokes.RemoveAll(i => i.owner != null && i.owner.m_destroyed);
        }

        // ---- components ----
        static readonly Stack<Type> s_filling = new Stack<Type>();
        internal static Component Add(GameObject go, Type t)
        {
            var c = (Component)Activator.CreateInstance(t, true);
            c.m_go = go;
            go.m_components.Add(c);
            if (c is MonoBehaviour mb)
            {
                if (!s_filling.Contains(t)) { s_filling.Push(t); try { Fill(mb); } finally { s_filling.Pop(); } }
                // Awake runs at once even on an inactive object, unlike Unity, which holds Awake
                // back until the object first becomes active in the hierarchy; prefab assets are
                // skipped here and awoken when cloned.
                if (!go.m_asset) Awake(mb);
            }
            return c;
        }

        static void Awake(MonoBehaviour mb) { if (mb.m_awoken) return; mb.m_awoken = true; Call(mb, "Awake"); }

        static bool IsGameScript(Type t) => t.Assembly != typeof(GameObject).Assembly && !t.Assembly.GetName().Name.StartsWith("DOTween") && !t.Assembly.GetName().Name.StartsWith("Plugins");
        static IEnumerable<FieldInfo> Serialized(Type t)
        {
            for (; t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.IsInitOnly) yield return f;
        }

        /// <summary>The object itself or its nearest ancestor of that name (a page pointing at its enclosing page), else a child of that name.</summary>
        static Transform Named(Transform t, string n) { for (var a = t; a != null; a = a.parent) if (a.name == n) return a; return t.Find(n); }

        /// <summary>What the Inspector would have set: empty lists and strings, components (on a child named after the field
        /// if the scene has one, else on the object itself) and named child objects.</summary>
        static void Fill(MonoBehaviour mb)
        {
            // Unity restores such references only from the saved scene or prefab; here an unset
            // one is looked up by the field's name, so renaming a field or a child object changes
            // what gets wired.
            foreach (var f in Serialized(mb.GetType()))
            {
                var ft = f.FieldType;
                if (f.GetValue(mb) != null) continue;
                object v = null;
                if (ft == typeof(string)) v = "";
                else if (ft.IsArray) v = Array.CreateInstance(ft.GetElementType(), 0);
                else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(ft);
                else if (ft == typeof(GameObject)) v = Named(mb.transform, f.Name).gameObject;
                else if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract)
                    v = IsGameScript(ft) ? Named(mb.transform, f.Name).gameObject.GetComponent(ft)
                        : typeof(Transform).IsAssignableFrom(ft) ? Named(mb.transform, f.Name)
                        : (mb.transform.m_children.Find(c => c.name == f.Name && !c.m_destroyed) ?? mb.transform).gameObject.GetComponent(ft);
                if (v != null) f.SetValue(mb, v);
            }
        }

        static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();
        internal static MethodInfo FindMethod(Type t, string name, int argc = 0)
        {
            if (s_methods.TryGetValue((t, name + argc), out var m)) return m;
            for (var b = t; b != null && m == null; b = b.BaseType)
                m = b.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argc);
            return s_methods[(t, name + argc)] = m;
        }
        internal static object Call(object o, string method)
        {
            var m = FindMethod(o.GetType(), method);
            if (m == null) return null;
            try { return m.Invoke(o, null); } catch (Exception e) { PrintException(e); return null; }
        }

        static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();
        public static Type FindType(string name)
        {
            if (s_types.TryGetValue(name, out var t)) return t;
            foreach (var a in new[] { "Assembly-CSharp", "Plugins" }) try { Assembly.Load(a); } catch (Exception) { }
            t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(x => x != null)
                ?? AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch { return Type.EmptyTypes; } })
                   .FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
            return s_types[name] = t;
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { m_owner = owner };
            if (routine == null) { c.m_done = true; return c; }
            c.m_stack.Push(routine);
            s_coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Resume(Coroutine c)
        {
            if (c.m_done || c.m_stopped || c.m_owner.m_destroyed) { c.m_done = true; return; }
            if (!c.m_owner.gameObject.activeInHierarchy) { c.m_stopped = true; return; }
            if (c.m_frame == Time.frameCount) return;
            switch (c.m_wait)
            {
                case WaitForSeconds w when Time.time + 1e-4f < c.m_until: return;
                case Coroutine inner when !(inner.m_done || inner.m_stopped): return;
                case AsyncOperation op when !op.isDone: return;
                case IEnumerator y when y.MoveNext(): return;
            }
            Advance(c);
        }

        static void Advance(Coroutine c)
        {
            c.m_frame = Time.frameCount;
            while (c.m_stack.Count > 0 && !c.m_stopped)
            {
                var e = c.m_stack.Peek();
                bool moved;
                try { moved = e.MoveNext(); }
                catch (Exception ex) { PrintException(ex); c.m_done = true; return; }
                if (!moved) { c.m_stack.Pop(); continue; }
                var y = e.Current;
                if (y is IEnumerator ie && !(y is CustomYieldInstruction)) { c.m_stack.Push(ie); continue; }
                c.m_wait = y;
                if (y is WaitForSeconds w) c.m_until = Time.time + w.m_seconds;
                return;
            }
            c.m_done = true;
        }

        // ---- Instantiate ----
        internal static Object Clone(Object original, Transform parent, Vector3? pos, Quaternion? rot)
        {
            var src = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>();
            var copy = CloneTree(src, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component a) CopyFields(a, (Component)pair.Value, map);
            copy.name = src.name + "(Clone)";
            if (parent != null) copy.transform.SetParent(parent, false);
            if (pos.HasValue) copy.transform.position = pos.Value;
            if (rot.HasValue) copy.transform.rotation = rot.Value;
            // As with Awake above, every clone's behaviours are awoken even inside an inactive
            // copy, where Unity would wait for activation.
            foreach (var mb in Tree(copy.transform).SelectMany(t => t.gameObject.m_components.OfType<MonoBehaviour>()).ToList()) Awake(mb);
            return (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name, false) { m_active = src.m_active, tag = src.tag };
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (var c in src.m_components.Skip(1))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.m_go = go;
                go.m_components.Add(n);
                map[c] = n;
            }
            foreach (var child in src.transform.m_children) CloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        static readonly HashSet<string> s_links = new HashSet<string> { "m_go", "m_parent", "m_children", "m_destroyed", "m_started", "m_awoken" };
        static void CopyFields(Component a, Component b, Dictionary<object, object> map)
        {
            // Only game scripts are limited to serialized fields; engine and plugin components
            // here get every writable field copied, private ones too, where Unity copies only
            // serialized data.
            var fields = IsGameScript(a.GetType()) ? Serialized(a.GetType()) : AllFields(a.GetType());
            foreach (var f in fields)
                if (!s_links.Contains(f.Name)) f.SetValue(b, Remap(f.GetValue(a), map));
        }
        static IEnumerable<FieldInfo> AllFields(Type t)
        {
            for (; t != typeof(Component) && t != null; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly) yield return f;
        }
        static object Remap(object v, Dictionary<object, object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var n) ? n : o;
            if (v is Array arr)
            {
                var c = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) c.SetValue(Remap(arr.GetValue(i), map), i);
                return c;
            }
            if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var c = (IList)Activator.CreateInstance(v.GetType());
                foreach (var x in list) c.Add(Remap(x, map));
                return c;
            }
            return v;
        }
    }
}
