// Stand-in for UnityEngine's GameObject: a named, tagged node with components and an active flag.
// A GameObject made with `new` is in the scene at once; prefab templates (Resources) and clones under
// construction are not, and never get messages.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>
    /// Components live in one list with the Transform first. Whether the object is active is its
    /// own flag chained up through its parents, and changes to that flag and added components are
    /// reported to Lifecycle.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private Transform _transform;
        private bool _activeSelf = true;
        private string _tag = "Untagged";

        // True for objects of the scene (not prefab templates).
        internal bool inScene;

        public GameObject(string name) : this(name, false, true)
        {
        }

        internal GameObject(string name, bool rect, bool inScene)
        {
            this.name = name;
            _transform = rect ? new RectTransform() : new Transform();
            AttachRaw(_transform);
            if (inScene)
            {
                Lifecycle.EnterScene(this);
            }
        }

        public Transform transform => _transform;

        public string tag
        {
            get { return _tag; }
            // Any string is accepted here, while Unity throws for a tag not defined in its tag
            // manager.
            set { _tag = value ?? "Untagged"; }
        }

        public bool activeSelf => _activeSelf;

        public bool activeInHierarchy => inScene && !destroyed && ActiveInChain;

        // Active itself and all its parents, whether in the scene or not.
        internal bool ActiveInChain
        {
            get
            {
                for (Transform t = _transform; t != null; t = t.parent)
                {
                    if (!t.gameObject._activeSelf)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            _activeSelf = value;
            Lifecycle.ActiveChanged(this, was);
        }

        internal void SetActiveSilently(bool value)
        {
            _activeSelf = value;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c) && !c.destroyed)
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T t && !c.destroyed)
                {
                    found.Add(t);
                }
            }
            return found.ToArray();
        }

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            Collect(this, includeInactive, found, true);
            return found.Count > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            Collect(this, includeInactive, found, false);
            return found.ToArray();
        }

        // Depth first, the object itself first; objects that are inactive are skipped unless asked.
        private static bool Collect<T>(GameObject go, bool includeInactive, List<T> found, bool firstOnly)
        {
            if (!includeInactive && !go.ActiveInChain)
            {
                return false;
            }
            foreach (Component c in go.components)
            {
                if (c is T t && !c.destroyed)
                {
                    found.Add(t);
                    if (firstOnly)
                    {
                        return true;
                    }
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (Collect(child.gameObject, includeInactive, found, firstOnly))
                {
                    return true;
                }
            }
            return false;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        // Adds a new component; on an object active in the scene it gets Awake at once.
        public Component AddComponent(Type type)
        {
            Component c = CreateComponent(type);
            if ((typeof(Canvas).IsAssignableFrom(type) || typeof(UI.Graphic).IsAssignableFrom(type)) && !(_transform is RectTransform))
            {
                UseRectTransform();
            }
            AttachRaw(c);
            c.OnAttachedStandIn();
            Lifecycle.ComponentAdded(c);
            return c;
        }

        internal static Component CreateComponent(Type type)
        {
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(Transform) || type == typeof(RectTransform))
            {
                throw new ArgumentException("AddComponent: cannot add a component of type " + type.FullName);
            }
            try
            {
                return (Component)Activator.CreateInstance(type, true);
            }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        // UI components need a RectTransform: the plain Transform is replaced, keeping its place.
        private void UseRectTransform()
        {
            Transform old = _transform;
            RectTransform rect = new RectTransform();
            rect.go = this;
            rect.CopyLocalsFrom(old);
            Transform parent = old.parent;
            int index = parent != null ? parent.children.IndexOf(old) : -1;
            foreach (Transform child in old.children.ToArray())
            {
                child.AttachRaw(rect);
            }
            old.AttachRaw(null);
            if (parent != null)
            {
                parent.children.Insert(index, rect);
                rect.SetParentField(parent);
            }
            components[components.IndexOf(old)] = rect;
            old.destroyed = true;
            _transform = rect;
        }

        internal void AttachRaw(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        // Finds an active scene object by name, or by path ("A/B", "/Root/B" from a root).
        public static GameObject Find(string name)
        {
            return SceneStandIn.FindActive(name);
        }
    }
}
