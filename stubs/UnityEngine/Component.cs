// Stand-in for the Unity engine: Component, Behaviour, Transform and RectTransform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        // Fields a prefab file set (copied by Instantiate even when not public).
        [NonSerialized] internal List<System.Reflection.MemberInfo> editorSet = new List<System.Reflection.MemberInfo>();

        public GameObject gameObject { get { return go; } }

        public Transform transform { get { return go == null ? null : go.transform; } }

        internal override string GetObjectName() { return go == null ? objectName : go.name; }
        internal override void SetObjectName(string value) { if (go == null) objectName = value ?? ""; else go.name = value; }

        public T GetComponent<T>() { return go.GetComponent<T>(); }

        public Component GetComponent(Type type) { return go.GetComponent(type); }
    }

    public class Behaviour : Component
    {
        bool enabledFlag = true; // copied by Instantiate

        public bool enabled
        {
            get { return enabledFlag; }
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                if (this is MonoBehaviour mb) LifeCycle.Refresh(mb);
            }
        }

        /// <summary>
        /// Unity's isActiveAndEnabled is public; here it is internal.
        /// </summary>
        internal bool isActiveAndEnabled { get { return enabledFlag && go != null && go.activeInHierarchy && !destroyed; } }
    }

    public class Transform : Component
    {
        [NonSerialized] internal Transform parentTransform;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        [NonSerialized] internal Vector3 localPositionValue;
        [NonSerialized] internal Vector3 localEulerValue;
        [NonSerialized] internal Vector3 localScaleValue = Vector3.one;

        internal Transform() { }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= children.Count) throw new UnityException("Transform child out of bounds");
            return children[index];
        }

        public void SetAsLastSibling()
        {
            if (parentTransform == null) return;
            Refs.Remove(parentTransform.children, this);
            parentTransform.children.Add(this);
        }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, parentTransform)) return;
            for (Transform a = p; a != null; a = a.parentTransform)
                if (ReferenceEquals(a, this)) throw new UnityException("Cannot make a transform a child of itself");
            Vector3 worldPos = position;
            Quaternion worldRot = rotation;
            Vector3 worldScale = lossyScale;
            bool wasLive = gameObject.InScene && gameObject.activeInHierarchy;
            AttachTo(p);
            if (p == null && !gameObject.isTemplate) Scene.AddRoot(gameObject);
            if (worldPositionStays)
            {
                position = worldPos;
                rotation = worldRot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScaleValue = new Vector3(Div(worldScale.x, ps.x), Div(worldScale.y, ps.y), Div(worldScale.z, ps.z));
            }
            // Joining or leaving the scene, or an active parent, starts or stops the life cycle below it.
            if (wasLive != (gameObject.InScene && gameObject.activeInHierarchy)) gameObject.RefreshLifeCycle();
        }

        static float Div(float a, float b) { return b == 0f ? a : a / b; }

        // Moves this transform under p without life cycle work.
        internal void AttachTo(Transform p)
        {
            if (parentTransform != null) Refs.Remove(parentTransform.children, this);
            else Scene.RemoveRoot(gameObject);
            parentTransform = p;
            if (p != null) p.children.Add(this);
        }

        /// <summary>Finds a child by path; on objects made from a prefab a missing child is made.</summary>
        public Transform Find(string n)
        {
            if (n == null) return null;
            Transform t = this;
            foreach (var part in n.Split('/'))
            {
                if (part.Length == 0) continue;
                Transform next = null;
                foreach (var c in t.children)
                    if (!c.gameObject.destroyed && c.gameObject.name == part) { next = c; break; }
                // Unity's Transform.Find returns null for any missing child. Only this stub makes
                // one, and it attaches the made child without any life cycle calls.
                if (next == null)
                {
                    if (!t.gameObject.fromPrefab || t.gameObject.destroyed) return null;
                    var made = new GameObject(part, true);
                    made.fromPrefab = true;
                    made.transform.AttachTo(t);
                    next = made.transform;
                }
                t = next;
            }
            return t;
        }

        public Vector3 localPosition
        {
            get { return localPositionValue; }
            set { localPositionValue = value; }
        }

        public Vector3 localScale
        {
            get { return localScaleValue; }
            set { localScaleValue = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return localEulerValue; }
            set { localEulerValue = value; }
        }

        /// <summary>
        /// Unity makes localRotation, lossyScale, TransformPoint and InverseTransformPoint public.
        /// Here they are internal, so game code cannot use them.
        /// </summary>
        internal Quaternion localRotation
        {
            get { return Quaternion.Euler(localEulerValue); }
            set { localEulerValue = value.eulerAngles; }
        }

        internal Vector3 lossyScale
        {
            get
            {
                Vector3 s = localScaleValue;
                for (Transform p = parentTransform; p != null; p = p.parentTransform)
                    s = Vector3.Scale(s, p.localScaleValue);
                return s;
            }
        }

        public Quaternion rotation
        {
            get
            {
                Quaternion r = localRotation;
                for (Transform p = parentTransform; p != null; p = p.parentTransform)
                    r = Quaternion.Mul(p.localRotation, r);
                return r;
            }
            set
            {
                Quaternion pr = parentTransform == null ? Quaternion.identity : parentTransform.rotation;
                localRotation = Quaternion.Mul(Quaternion.Inverse(pr), value);
            }
        }

        public Vector3 position
        {
            get
            {
                return parentTransform == null ? localPositionValue : parentTransform.TransformPoint(localPositionValue);
            }
            set
            {
                localPositionValue = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
            }
        }

        internal Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Rotate(rotation, Vector3.Scale(p, lossyScale));
            return Vector3.Add(position, v);
        }

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Rotate(Quaternion.Inverse(rotation), Vector3.Sub(p, position));
            Vector3 s = lossyScale;
            return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRotation = Quaternion.Mul(localRotation, Quaternion.Euler(xAngle, yAngle, zAngle));
        }
    }

    public sealed class RectTransform : Transform
    {
        [NonSerialized] internal Vector2 sizeDeltaValue = new Vector2(100f, 100f);

        internal RectTransform() { }

        // Anchors are taken as centred, so the anchored position is the local position's x and y.
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPositionValue.x, localPositionValue.y); }
            set { localPositionValue = new Vector3(value.x, value.y, localPositionValue.z); }
        }

        public Vector2 sizeDelta
        {
            get { return sizeDeltaValue; }
            set { sizeDeltaValue = value; }
        }
    }

    internal class UnityException : Exception
    {
        internal UnityException(string message) : base(message) { }
    }
}
