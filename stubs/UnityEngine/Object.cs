// Stand-in for the Unity engine: Object (names, Destroy, Instantiate, Unity's "destroyed equals null").
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal string objectName = "";
        [NonSerialized] internal bool destroyed;

        public string name
        {
            get { return GetObjectName(); }
            set { SetObjectName(value); }
        }

        internal virtual string GetObjectName() { return objectName; }
        internal virtual void SetObjectName(string value) { objectName = value ?? ""; }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        // Unity: a destroyed object compares equal to null.
        internal static bool IsAlive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool aa = IsAlive(a), ba = IsAlive(b);
            if (!aa && !ba) return true;
            if (!aa || !ba) return false;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return IsAlive(o); }

        public override bool Equals(object other)
        {
            if (other == null) return !IsAlive(this);
            Object o = other as Object;
            return !ReferenceEquals(o, null) && this == o;
        }

        public override int GetHashCode() { return base.GetHashCode(); }

        // Takes effect at the end of the frame, as in Unity.
        public static void Destroy(Object obj)
        {
            if (!IsAlive(obj)) return;
            Scheduler.QueueDestroy(obj);
        }

        public static Object Instantiate(Object original)
        {
            return Cloner.Instantiate(original, false, default(Vector3), default(Quaternion));
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Instantiate(original, false, default(Vector3), default(Quaternion));
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Cloner.Instantiate(original, true, position, rotation);
        }
    }

    // List look-ups by reference: Object's own equality treats every destroyed object as null.
    internal static class Refs
    {
        internal static bool Contains<T>(List<T> list, T item) where T : class
        {
            return list.FindIndex(x => ReferenceEquals(x, item)) >= 0;
        }

        internal static void Remove<T>(List<T> list, T item) where T : class
        {
            int i = list.FindIndex(x => ReferenceEquals(x, item));
            if (i >= 0) list.RemoveAt(i);
        }
    }

    // Copies an object tree as Unity's Instantiate does: same components, serialized fields copied,
    // references inside the copied tree pointing to the copies.
    internal static class Cloner
    {
        internal static Object Instantiate(Object original, bool placed, Vector3 position, Quaternion rotation)
        {
            if (!Object.IsAlive(original))
                throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo;
            if (original is GameObject g) srcGo = g;
            else if (original is Component c) srcGo = c.gameObject;
            else return CloneAsset(original);

            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CopyTree(srcGo, map);
            copy.name = srcGo.name + "(Clone)";
            foreach (var kv in map)
            {
                if (kv.Key is Component sc && !(sc is Transform))
                    CopyFields(sc, (Component)kv.Value, map);
            }
            if (placed)
            {
                copy.transform.position = position;
                copy.transform.rotation = rotation;
            }
            // The copy joins the scene as a root and its life cycle starts.
            Scene.AddRoot(copy);
            copy.RefreshLifeCycle();
            if (original is Component oc) return map[oc];
            return copy;
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, true);
            go.fromPrefab = src.fromPrefab;
            go.activeSelfFlag = src.activeSelfFlag;
            map[src] = go;
            map[src.transform] = go.transform;
            var t = go.transform;
            var st = src.transform;
            t.localPositionValue = st.localPositionValue;
            t.localEulerValue = st.localEulerValue;
            t.localScaleValue = st.localScaleValue;
            var rt = (RectTransform)t;
            var srt = (RectTransform)st;
            rt.sizeDelta = srt.sizeDelta;
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.editorSet = c.editorSet;
                go.AttachComponent(nc);
                map[c] = nc;
            }
            foreach (var child in st.children.ToArray())
            {
                if (child.gameObject.destroyed) continue;
                var cc = CopyTree(child.gameObject, map);
                cc.transform.AttachTo(t);
            }
            return go;
        }

        static Object CloneAsset(Object original)
        {
            var copy = (Object)Activator.CreateInstance(original.GetType(), true);
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            CopyFieldsOf(original, copy, map, true);
            copy.name = original.name + "(Clone)";
            return copy;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            CopyFieldsOf(src, dst, map, false);
            foreach (var m in src.editorSet)
            {
                object nv;
                if (m is FieldInfo f)
                {
                    if (TryCopyValue(f.GetValue(src), f.FieldType, map, out nv)) f.SetValue(dst, nv);
                }
                else if (m is PropertyInfo p)
                {
                    if (TryCopyValue(p.GetValue(src), p.PropertyType, map, out nv)) p.SetValue(dst, nv);
                }
            }
        }

        static void CopyFieldsOf(object src, object dst, Dictionary<Object, Object> map, bool all)
        {
            for (Type t = src.GetType(); t != null && t != typeof(Object); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Object).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    // Private fields of script types are skipped here unless listed in editorSet,
                    // whereas Unity's Instantiate also copies private fields marked with
                    // SerializeField.
                    if (!all && !engineType && !f.IsPublic) continue;
                    object v = f.GetValue(src);
                    object nv;
                    if (TryCopyValue(v, f.FieldType, map, out nv)) f.SetValue(dst, nv);
                }
            }
        }

        // Value types, strings, engine objects (mapped into the copy) and arrays / lists of those are copied;
        // any other reference keeps the copy's own initial value (Unity would not share it either).
        static bool TryCopyValue(object v, Type type, Dictionary<Object, Object> map, out object result)
        {
            result = null;
            if (v == null)
            {
                return type.IsClass && (typeof(Object).IsAssignableFrom(type) || type == typeof(string));
            }
            if (v is Object o)
            {
                Object mapped;
                result = map.TryGetValue(o, out mapped) ? mapped : o;
                return true;
            }
            if (v is string || v.GetType().IsValueType) { result = v; return true; }
            if (v is Array arr)
            {
                var et = arr.GetType().GetElementType();
                var na = Array.CreateInstance(et, arr.Length);
                for (int i = 0; i < arr.Length; i++)
                {
                    object e;
                    if (TryCopyValue(arr.GetValue(i), et, map, out e)) na.SetValue(e, i);
                }
                result = na;
                return true;
            }
            var vt = v.GetType();
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                var et = vt.GetGenericArguments()[0];
                var nl = (IList)Activator.CreateInstance(vt);
                foreach (var item in (IList)v)
                {
                    object e;
                    if (TryCopyValue(item, et, map, out e)) nl.Add(e);
                    else nl.Add(item);
                }
                result = nl;
                return true;
            }
            // A field holding a Serializable class keeps the copy's own initial value in this
            // stub, whereas Unity copies that class's serialized fields into a new instance on the
            // clone.
            return false;
        }
    }
}
