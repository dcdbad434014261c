// Stand-in for Unity's engine core: Object, GameObject, Component, Behaviour, MonoBehaviour.
// Lazy hierarchy and lazy components (no scene or prefab files exist).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute { public RequireComponent(Type t) { } }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }

    public partial class Object
    {
        internal bool m_destroyed;
        string m_name = "";
        public virtual string name { get => m_name; set => m_name = value; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = ReferenceEquals(a, null) || a.m_destroyed, bn = ReferenceEquals(b, null) || b.m_destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => o is Object b ? this == b : o == null && m_destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().Name + ")";

        public static void Destroy(Object o, float t = 0)
        {
            if (o == null) return;
            if (t > 0) Engine.After(t, () => Destroy(o)); else Engine.s_toDestroy.Add(o);
        }
        public static void DestroyImmediate(Object o) => Engine.DestroyNow(o);
        public static void DontDestroyOnLoad(Object o)
        {
            var go = o as GameObject ?? (o as Component)?.gameObject;
            // Marks the object's root, where Unity accepts only root objects and warns when given
            // a child.
            if (go != null) Engine.s_keep.Add(go.transform.root.gameObject);
        }

        public static Object Instantiate(Object original) => Engine.Clone(original, null, null, null);
        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Engine.Clone(original, parent, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Engine.Clone(original, parent, position, rotation);
    }

    public partial class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_active = true, m_asset;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            m_asset = asset;
            // Every GameObject gets a RectTransform here, while Unity gives a new GameObject a
            // plain Transform.
            var t = new RectTransform();
            t.m_go = this;
            m_components.Add(t);
            if (!asset) Engine.s_roots.Add(this);
        }

        public Transform transform => (Transform)m_components[0];
        public GameObject gameObject => this;
        public bool activeSelf => m_active;
        public bool activeInHierarchy => m_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only sets the flag; Unity also calls OnEnable or OnDisable on the object's behaviours.
        /// </summary>
        public void SetActive(bool value) => m_active = value;

        /// <summary>
        /// A type not found on the object is added and returned, where Unity returns null.
        /// </summary>
        public Component GetComponent(Type t) => m_components.FirstOrDefault(c => t.IsInstanceOfType(c) && !c.m_destroyed) ?? AddComponent(t);
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(string type) => GetComponent(Engine.FindType(type));
        public T[] GetComponents<T>() => m_components.OfType<T>().ToArray();
        /// <summary>
        /// When no child holds T, the result falls to GetComponent, which adds T to this object;
        /// Unity returns null instead.
        /// </summary>
        public T GetComponentInChildren<T>(bool includeInactive = false) => Engine.Search<T>(transform, includeInactive).Concat(new[] { GetComponent<T>() }).First();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Engine.Search<T>(transform, includeInactive).ToArray();
        /// <summary>
        /// With no match up the parent chain, GetComponent adds T to this object, where Unity
        /// returns null.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
                foreach (var c in t.gameObject.m_components) if (c is T r) return r;
            return GetComponent<T>();
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type t) => Engine.Add(this, t);

        public static GameObject Find(string path) => Engine.Find(path);
    }

    public partial class Component : Object
    {
        internal GameObject m_go;
        public GameObject gameObject => m_go;
        public Transform transform => m_go.transform;
        public override string name { get => m_go.name; set => m_go.name = value; }
        public string tag { get => m_go.tag; set => m_go.tag = value; }
        public Component GetComponent(Type t) => m_go.GetComponent(t);
        public T GetComponent<T>() => m_go.GetComponent<T>();
        public T[] GetComponents<T>() => m_go.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => m_go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => m_go.GetComponentInParent<T>();
    }

    public partial class Behaviour : Component
    {
        public bool enabled = true;
        public bool isActiveAndEnabled => enabled && m_go.activeInHierarchy;
    }

    public partial class MonoBehaviour : Behaviour
    {
        internal bool m_started, m_awoken;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopCoroutine(Coroutine c) { if (c != null) c.m_stopped = true; }

        public void Invoke(string method, float time) => Engine.s_invokes.Add(new Engine.Timed { owner = this, method = method, at = Time.time + time, rate = -1 });
        public void InvokeRepeating(string method, float time, float rate) => Engine.s_invokes.Add(new Engine.Timed { owner = this, method = method, at = Time.time + time, rate = rate });
        public void CancelInvoke() => Engine.s_invokes.RemoveAll(i => i.owner == this);
        public void CancelInvoke(string method) => Engine.s_invokes.RemoveAll(i => i.owner == this && i.method == method);
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal object m_wait;
        internal float m_until;
        internal int m_frame = -1;
        internal bool m_done, m_stopped;
    }
    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal float m_seconds; public WaitForSeconds(float seconds) { m_seconds = seconds; } }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }
}
