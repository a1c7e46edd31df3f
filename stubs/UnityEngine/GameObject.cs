// Stand-in for Unity's GameObject, Component and Behaviour.
//
// Renderer, AudioSource, Animation: GetComponent<Renderer>() (or <MeshRenderer>, <AudioSource>, <Animation>,
// or GetComponent(typeof(...))) on a GameObject that has none adds one on the spot (a MeshRenderer with a new
// white Material for Renderer), so scene builders only add them when they want to set something up front.
// GetComponentInChildren / GetComponentsInChildren never add anything.
//
// Prefabs: Host.Prefab(go) takes go (and its children) out of the scene: no life cycle, not found by Find;
// Object.Instantiate of it gives live copies in the scene.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true, dontDestroyOnLoad, isPrefab;
        readonly Transform ownTransform;

        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            ownTransform = new Transform();
            ownTransform.gameObject = this;
            components.Add(ownTransform);
            Host.objects.Add(this);
        }

        public Transform transform { get { return ownTransform; } }
        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return activeSelfFlag; } }

        public bool activeInHierarchy
        {
            get { return activeSelfFlag && (ownTransform.parent == null || ownTransform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>Unity's old property: reads activeInHierarchy, writes like SetActive.</summary>
        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            activeSelfFlag = value;
            Host.Refresh(this, true);
        }

        /// <summary>Sets this object and every descendant active or inactive.</summary>
        public void SetActiveRecursively(bool state)
        {
            SetFlags(this, state);
            Host.Refresh(this, true);
        }

        static void SetFlags(GameObject go, bool state)
        {
            go.activeSelfFlag = state;
            foreach (Transform child in go.transform.children) SetFlags(child.gameObject, state);
        }

        internal bool InScene { get { return !destroyed && !ownTransform.root.gameObject.isPrefab; } }
        /// <summary>In the scene and active in the hierarchy: what Find, frames and cameras see.</summary>
        internal bool Live { get { return InScene && activeInHierarchy; } }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.gameObject = this;
            components.Add(c);
            var r = c as Renderer;
            if (r != null && r.material == null) r.material = new Material();
            Host.Refresh(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            if (destroyed) return null;
            if (type == typeof(Renderer) || type == typeof(MeshRenderer)) return AddComponent(typeof(MeshRenderer));
            if (type == typeof(AudioSource) || type == typeof(Animation)) return AddComponent(type);
            return null;
        }

        /// <summary>First T on this object or a descendant, active objects only, depth first.</summary>
        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>(false);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.components)
                if (c is T && !c.destroyed) found.Add((T)(object)c);
            foreach (Transform child in go.transform.children) Collect(child.gameObject, includeInactive, found);
        }

        public void SendMessage(string methodName) { Send(methodName, null, false); }
        public void SendMessage(string methodName, object value) { Send(methodName, value, true); }

        /// <summary>Calls methodName (private too) on every MonoBehaviour of this object: the one-argument form
        /// when a value is given and it fits, else the parameterless one. Active objects only.</summary>
        void Send(string methodName, object value, bool hasValue)
        {
            bool received = false;
            if (activeInHierarchy)
            {
                foreach (Component c in components.ToArray())
                {
                    var mb = c as MonoBehaviour;
                    if (mb == null || mb.destroyed) continue;
                    MethodInfo m = hasValue ? Host.FindMethod(mb.GetType(), methodName, true, value) : null;
                    if (m != null) { Host.Call(mb, m, new[] { value }); received = true; continue; }
                    m = Host.FindMethod(mb.GetType(), methodName, false, null);
                    if (m != null) { Host.Call(mb, m, null); received = true; }
                }
            }
            if (!received) Host.Show("error", "SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>An active object by name, or by path "a/b/c" ("/a/b" when a is a root object).</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in Host.objects.ToArray())
            {
                if (!go.Live || go.name != parts[parts.Length - 1]) continue;
                Transform t = go.transform;
                int i = parts.Length - 2;
                for (; i >= 0; i--)
                {
                    t = t.parent;
                    if (t == null || t.gameObject.name != parts[i]) break;
                }
                if (i < 0 && (!name.StartsWith("/") || t.parent == null)) return go;
            }
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject go in Host.objects.ToArray())
                if (go.Live && go.tag == tag) return go;
            return null;
        }

    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } internal set { owner = value; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }

        internal override bool Alive { get { return !destroyed && owner != null && !owner.destroyed; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public Component GetComponent(Type type) { return owner.GetComponent(type); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string methodName) { owner.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;

        /// <summary>Setting it calls OnEnable / OnDisable as in Unity.</summary>
        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                Host.Refresh(this);
            }
        }
    }
}
