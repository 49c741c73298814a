// Stand-in for the Unity engine: GameObject (components, activation, Find) and the scene's root list.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        // A prefab template (and a copy under construction) is outside the scene: no life cycle.
        internal bool isTemplate;
        // Made from a prefab file: stands for content these machines can't have (Find makes children,
        // GetComponent adds components).
        internal bool fromPrefab;
        readonly RectTransform rectTransform;

        public GameObject(string name) : this(name, true)
        {
            Scene.AddRoot(this);
        }

        internal GameObject(string name, bool detached)
        {
            objectName = name ?? "";
            // Every object gets a RectTransform here, so transform is always one, whereas a new
            // Unity GameObject has a plain Transform unless a UI component replaces it.
            rectTransform = new RectTransform();
            AttachComponent(rectTransform);
        }

        public Transform transform { get { return rectTransform; } }

        public GameObject gameObject { get { return this; } }

        /// <summary>Host side of the stand-in: the components on this object, without adding anything.</summary>
        public IReadOnlyList<Component> Components { get { return components.ToArray(); } }

        public bool activeSelf { get { return activeSelfFlag; } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = rectTransform; t != null; t = t.parentTransform)
                    if (!t.gameObject.activeSelfFlag) return false;
                return true;
            }
        }

        // In the scene: not destroyed, and its root is not a template.
        internal bool InScene
        {
            get
            {
                if (destroyed) return false;
                Transform t = rectTransform;
                while (t.parentTransform != null) t = t.parentTransform;
                return !t.gameObject.isTemplate && !t.gameObject.destroyed;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value) return;
            activeSelfFlag = value;
            RefreshLifeCycle();
        }

        internal void AttachComponent(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
            {
                Debug.LogError("AddComponent: " + componentType + " is not a concrete component type");
                return null;
            }
            if (typeof(Transform).IsAssignableFrom(componentType)) return transform;
            var c = (Component)Activator.CreateInstance(componentType, true);
            AttachComponent(c);
            if (c is MonoBehaviour mb) LifeCycle.Refresh(mb);
            return c;
        }

        public T GetComponent<T>()
        {
            object c = GetComponent(typeof(T));
            return c == null ? default(T) : (T)c;
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            // Unlike Unity, whose GetComponent only looks and returns null when nothing matches,
            // an object made from a prefab file that lacks the type gets a new component of that
            // type added and returned, with its life cycle started by AddComponent.
            if (fromPrefab && !destroyed && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface)
                return AddComponent(type);
            return null;
        }

        /// <summary>Unity's Find: an active object of the scene whose name (and parents' names) match the path.</summary>
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool rooted = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            foreach (var root in Scene.RootsSnapshot())
            {
                var r = FindIn(root, parts, rooted);
                if (r != null) return r;
            }
            return null;
        }

        static GameObject FindIn(GameObject go, string[] parts, bool rooted)
        {
            if (go.destroyed || !go.activeSelfFlag) return null;
            if (go.name == parts[parts.Length - 1] && Matches(go, parts, rooted)) return go;
            foreach (var t in go.transform.children.ToArray())
            {
                var r = FindIn(t.gameObject, parts, rooted);
                if (r != null) return r;
            }
            return null;
        }

        static bool Matches(GameObject go, string[] parts, bool rooted)
        {
            Transform t = go.transform;
            for (int i = parts.Length - 1; i >= 0; i--)
            {
                if (t == null || t.gameObject.name != parts[i]) return false;
                t = t.parentTransform;
            }
            return !rooted || t == null;
        }

        // Runs Awake / OnEnable / OnDisable for this object and everything below it after a change of
        // activation or scene membership.
        internal void RefreshLifeCycle()
        {
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour mb && c.gameObject == this) LifeCycle.Refresh(mb);
            foreach (var t in rectTransform.children.ToArray())
                if (t.parentTransform == rectTransform) t.gameObject.RefreshLifeCycle();
        }
    }

    // The scene: the root objects in order of creation.
    internal static class Scene
    {
        static readonly List<GameObject> roots = new List<GameObject>();

        internal static void AddRoot(GameObject go)
        {
            if (!Refs.Contains(roots, go)) roots.Add(go);
        }

        internal static void RemoveRoot(GameObject go)
        {
            Refs.Remove(roots, go);
        }

        internal static GameObject[] RootsSnapshot()
        {
            roots.RemoveAll(r => r.destroyed || r.transform.parentTransform != null);
            return roots.ToArray();
        }

        internal static void Clear()
        {
            foreach (var r in roots.ToArray()) MarkDestroyed(r);
            roots.Clear();
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (var c in go.components) c.destroyed = true;
            foreach (var t in go.transform.children.ToArray()) MarkDestroyed(t.gameObject);
        }

        // Every component of the scene, depth first (active objects only when activeOnly).
        internal static void Collect<T>(List<T> into, bool activeOnly) where T : class
        {
            foreach (var r in RootsSnapshot()) Collect(r, into, activeOnly);
        }

        static void Collect<T>(GameObject go, List<T> into, bool activeOnly) where T : class
        {
            if (go.destroyed || (activeOnly && !go.activeSelfFlag)) return;
            foreach (var c in go.components)
                if (!c.destroyed && c is T tc) into.Add(tc);
            foreach (var t in go.transform.children.ToArray()) Collect(t.gameObject, into, activeOnly);
        }
    }
}
