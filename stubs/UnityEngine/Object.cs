// Stand-in for Unity's Object: names, Instantiate (deep copy of a hierarchy), Destroy, DontDestroyOnLoad, null for destroyed objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        /// <summary>False once destroyed (GameObject) or removed / on a destroyed GameObject (Component).</summary>
        internal virtual bool Alive { get { return !destroyed; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || !o.Alive; }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        /// <summary>
        /// Unlike Unity's Equals, which also counts a destroyed object as equal to null, this
        /// compares references only, so only == and != treat destroyed objects as null.
        /// </summary>
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        /// <summary>Destroyed at the end of the frame, as in Unity (OnDisable, OnDestroy).</summary>
        public static void Destroy(Object obj)
        {
            if (!IsNull(obj)) Host.destroyQueue.Add(obj);
        }

        /// <summary>Keeps the root object (and its children) across LoadLevel.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            var c = target as Component;
            GameObject go = c != null ? c.gameObject : target as GameObject;
            if (go != null) go.dontDestroyOnLoad = true;
        }

        /// <summary>The first component of that type on an active scene object, or null.</summary>
        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Host.objects.ToArray())
                if (go.Live)
                    foreach (Component c in go.components)
                        if (type.IsInstanceOfType(c) && !c.destroyed) return c;
            return null;
        }

        /// <summary>
        /// Copies the GameObject (or a Component's GameObject), its children and all of its components'
        /// field values, private ones too. References to objects inside the copied hierarchy point to the
        /// copies; arrays and lists are copied; a Renderer's material is copied; other references are shared.
        /// The root copy is named "name(Clone)", has no parent and is awoken at once (after a scene builder).
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = SourceObject(original);
            var map = new Dictionary<Object, Object>(ReferenceComparer.Instance);
            var pairs = new List<KeyValuePair<Component, Component>>();
            GameObject copy = CopyObject(source, null, map, pairs);
            copy.name = source.name + "(Clone)";
            foreach (var pair in pairs) CopyFields(pair.Key, pair.Value, map);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Host.Refresh(copy, true);
            return map[original];
        }

        static GameObject SourceObject(Object original)
        {
            var c = original as Component;
            GameObject go = c != null ? c.gameObject : original as GameObject;
            if (IsNull(go)) throw new ArgumentException("The Object you want to instantiate is null.");
            return go;
        }

        static GameObject CopyObject(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var go = new GameObject(src.name);
            go.tag = src.tag;
            go.activeSelfFlag = src.activeSelfFlag;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.SetParent(parent, false);
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.gameObject = go;
                go.components.Add(cc);
                map[c] = cc;
                pairs.Add(new KeyValuePair<Component, Component>(c, cc));
            }
            foreach (Transform child in src.transform.children.ToArray())
                CopyObject(child.gameObject, go.transform, map, pairs);
            return go;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            var b = src as Behaviour;
            if (b != null) ((Behaviour)dst).enabledFlag = b.enabledFlag;
            for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly) f.SetValue(dst, CopyValue(f.GetValue(src), map));
            var r = dst as Renderer;
            if (r != null && r.material != null) r.material = new Material(r.material);
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            Object mapped;
            var o = v as Object;
            if (o != null) return map.TryGetValue(o, out mapped) ? mapped : v;
            var array = v as Array;
            if (array != null)
            {
                var a = (Array)array.Clone();
                for (int i = 0; i < a.Length && a.Rank == 1; i++) a.SetValue(CopyValue(a.GetValue(i), map), i);
                return a;
            }
            if (v != null && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(v.GetType());
                foreach (object item in (IList)v) list.Add(CopyValue(item, map));
                return list;
            }
            // Any other value is shared between original and copy, such as an instance of a plain
            // serializable class, where Unity gives the clone its own instance.
            return v;
        }

        sealed class ReferenceComparer : IEqualityComparer<Object>
        {
            public static readonly ReferenceComparer Instance = new ReferenceComparer();
            public bool Equals(Object a, Object b) { return ReferenceEquals(a, b); }
            public int GetHashCode(Object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
        }
    }
}
