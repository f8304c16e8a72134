// Stand-in for the Unity engine (UnityEngine): objects, components and the MonoBehaviour
// lifecycle (Awake, OnEnable, Start, Update, OnDisable, OnDestroy called by name), coroutines and
// invokes. Nothing is drawn; the frame loop is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool Gone(Object o) { return (object)o == null || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        /// <summary>Destroys a GameObject at the end of the frame.</summary>
        public static void Destroy(Object o) { Engine.doomed.Add(o as GameObject); }
        /// <summary>
        /// A component passed here becomes null through the cast, so only whole GameObjects are
        /// removed; Unity instead destroys the component alone.
        /// </summary>
        public static void DestroyImmediate(Object o) { Engine.Kill(o as GameObject); }
        /// <summary>
        /// A component passed here is ignored; Unity keeps the component's whole GameObject across
        /// scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object o) { if (o is GameObject g) g.keep = true; }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool keep, active = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        void Attach(Component c) { c.gameObject = this; c.name = name; components.Add(c); }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) Engine.Activate(this, !was);
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
        public Component GetComponent(Type type) { return components.Find(type.IsInstanceOfType); }
        public T AddComponent<T>() where T : Component, new() { return (T)AddComponent(typeof(T)); }

        /// <summary>A script added to an active object in a running scene wakes at once, as in Unity.</summary>
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            Attach(c);
            if (!Engine.building && activeInHierarchy && c is MonoBehaviour m) m.Wake();
            return c;
        }

        /// <summary>Finds an active object only, like Unity.</summary>
        public static GameObject FindWithTag(string tag) { return Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                if (this is MonoBehaviour m && m.awoken && gameObject.activeInHierarchy) m.Call(value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal string method;
        internal float wait;
        internal int frame;
        internal bool done;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            MethodInfo m = null;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return methods[(type, name)] = m;
        }

        /// <summary>Calls a message such as "Start" by name when the script has it.</summary>
        internal void Call(string name)
        {
            var m = Method(GetType(), name);
            if (m == null) return;
            object result = null;
            Engine.Safe(() => result = m.Invoke(this, null));
            if (result is IEnumerator routine) StartCoroutine(routine);
        }

        internal void Wake()
        {
            if (!awoken) { awoken = true; Call("Awake"); }
            if (enabled && gameObject.activeInHierarchy) Call("OnEnable");
        }

        internal void Sleep()
        {
            if (awoken && enabled) Call("OnDisable");
            StopAllCoroutines();
        }

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string method) { return Engine.StartCoroutine(this, (IEnumerator)Method(GetType(), method).Invoke(this, null), method); }
        public void StopCoroutine(string method) { Engine.coroutines.ForEach(c => c.done |= c.owner == this && c.method == method); }
        public void StopCoroutine(IEnumerator routine) { Engine.coroutines.ForEach(c => c.done |= c.owner == this && c.routine == routine); }
        public void StopAllCoroutines() { Engine.coroutines.ForEach(c => c.done |= c.owner == this); }

        public void Invoke(string method, float time) { InvokeRepeating(method, time, -1); }
        public void InvokeRepeating(string method, float time, float repeatRate) { Engine.invokes.Add(new Engine.Invocation { owner = this, method = method, left = time, rate = repeatRate }); }
        public void CancelInvoke() { Engine.invokes.ForEach(i => { if (i.owner == this) i.owner = null; }); }
        public void CancelInvoke(string method) { Engine.invokes.ForEach(i => { if (i.owner == this && i.method == method) i.owner = null; }); }
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        public Transform parent
        {
            get { return parentTransform; }
            // Setting the parent keeps localPosition, so the world position shifts by the new
            // parent's position; Unity's parent setter keeps the world position instead.
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }

        /// <summary>World position: the parents' positions added up (rotation and scale are not applied).</summary>
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Quaternion localRotation { get { return Quaternion.Euler(localEulerAngles); } }
        /// <summary>
        /// The translation is added to localPosition as it is; Unity's Translate turns it by the
        /// object's rotation first.
        /// </summary>
        public void Translate(Vector3 translation) { localPosition += translation; }
        /// <summary>
        /// The angles are added to the stored Euler angles; Unity composes the new rotation with
        /// the old one, which agrees only when every turn is about one and the same axis.
        /// </summary>
        public void Rotate(float x, float y, float z) { localEulerAngles += new Vector3(x, y, z); }
        public Transform GetChild(int index) { return children[index]; }
        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }
}
