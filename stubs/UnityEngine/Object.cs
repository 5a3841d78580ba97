// Stand-in for Unity's object model (UnityEngine is not here): objects, the scene tree and components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object o) { return o is Object other && this == other; }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static T Instantiate<T>(T original) where T : Object
        {
            if (original is Texture2D tex) return (T)(Object)tex.Copy();
            var go = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var clone = Clone(go, null, map);
            clone.name = go.name + "(Clone)";
            foreach (var pair in map) if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            if (clone.activeSelf) Host.Activate(clone);
            return (T)map[original];
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var clone = Instantiate(original);
            var t = clone is GameObject go ? go.transform : ((Component)clone).transform;
            t.position = position;
            t.rotation = rotation;
            return clone;
        }

        static GameObject Clone(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name);
            go.tag = src.tag;
            go.active = src.active;
            map[src] = go;
            foreach (var c in src.components)
            {
                if (c is Transform from)
                {
                    if (from is RectTransform rt) go.ReplaceTransform(new RectTransform { rect = rt.rect });
                    go.transform.localPosition = from.localPosition;
                    go.transform.localEulerAngles = from.localEulerAngles;
                    map[c] = go.transform;
                }
                else map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
            }
            if (parent != null) go.transform.SetParent(parent, false);
            foreach (var child in src.transform.children) Clone(child.gameObject, go.transform, map);
            return go;
        }

        // Like Unity's serializer: public fields are copied, references into the cloned tree point at the clone.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (var f in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                var value = f.GetValue(from);
                if (value is Delegate) continue;
                if (value is Object o) value = map.TryGetValue(o, out var m) ? m : o;
                else if (value is IList list && (value is Array || f.FieldType.IsGenericType))
                {
                    var copy = value is Array a ? (IList)Array.CreateInstance(a.GetType().GetElementType(), a.Length) : (IList)Activator.CreateInstance(f.FieldType);
                    for (var i = 0; i < list.Count; i++)
                    {
                        var item = list[i] is Object e && map.TryGetValue(e, out var me) ? me : list[i];
                        if (copy is Array) copy[i] = item; else copy.Add(item);
                    }
                    value = copy;
                }
                f.SetValue(to, value);
            }
        }

        /// <summary>
        /// Removal happens at once in this stub, whereas Unity defers Destroy to the end of the
        /// current frame; a Transform is also removed here, which Unity refuses to do.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go) Host.DestroyTree(go);
            else if (obj is Component c)
            {
                Host.Deactivate(c);
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? ((Component)target).gameObject;
            go.kept = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Host.ActiveComponents().OfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, kept;
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = (Transform)Attach(new Transform());
            Host.objects.Add(this);
        }

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            return c;
        }

        internal void ReplaceTransform(Transform t)
        {
            t.gameObject = this;
            components[components.IndexOf(transform)] = t;
            var parent = transform.parent;
            transform.SetParent(null, false);
            transform = t;
            t.SetParent(parent, false);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            var was = activeInHierarchy;
            active = value;
            if (was == activeInHierarchy) return;
            if (value) Host.Activate(this);
            else Host.DeactivateTree(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            if (c is Transform t) { ReplaceTransform(t); return c; }
            Attach(c);
            // Unity's serializer never leaves a public list, array or string field null.
            foreach (var f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.GetValue(c) != null) continue;
                if (f.FieldType == typeof(string)) f.SetValue(c, "");
                else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
            }
            if (activeInHierarchy) Host.Activate(c);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return Host.Tree(this).Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        public static GameObject Find(string name)
        {
            // Compares the whole name only, unlike Unity, which also accepts a path such as
            // "Parent/Child".
            return Host.Tree(null).FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that matches nothing gives null in this stub, unlike Unity, which throws when
            // the tag is not defined in its tag list.
            return Host.Tree(null).FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        internal bool awoken, enabledNow, started;

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component { }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeTime;
        internal int resumeFrame;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Starts even when the object is inactive, whereas Unity logs an error and starts nothing.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this, routine = routine };
            Host.coroutines.Add(co);
            Host.Step(co);
            return co;
        }

        public void StopAllCoroutines() { Host.coroutines.RemoveAll(c => c.owner == this); }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Vector3 localEulerAngles;

        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            var position = this.position;
            var angles = eulerAngles;
            if (parent != null) parent.children.Remove(this);
            parent = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays) { this.position = position; eulerAngles = angles; }
        }

        public Vector3 position
        {
            // Adds only the parent's position, whereas Unity also applies the parent's rotation
            // and scale: a child at local (1, 0, 0) under a parent at (5, 0, 0) turned 90 degrees
            // about y sits at (6, 0, 0) here, but not in Unity.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Vector3 eulerAngles
        {
            // Angles are summed axis by axis, unlike Unity, which composes the two rotations; the
            // results match when both turn about the same single axis.
            get { return parent == null ? localEulerAngles : Quaternion.Wrap(parent.eulerAngles + localEulerAngles); }
            set { localEulerAngles = Quaternion.Wrap(parent == null ? value : value - parent.eulerAngles); }
        }

        public Quaternion rotation
        {
            get { return Quaternion.Euler(eulerAngles); }
            set { eulerAngles = value.eulerAngles; }
        }

        /// <summary>
        /// Adds to the local angles, whereas Unity's Rotate composes the turn with the current
        /// rotation.
        /// </summary>
        public void Rotate(Vector3 eulers) { localEulerAngles = Quaternion.Wrap(localEulerAngles + eulers); }
    }

    public class RectTransform : Transform
    {
        public Rect rect;
    }
}
