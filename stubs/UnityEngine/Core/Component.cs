// Stand-in for UnityEngine's Component (a part of a GameObject: gameObject, transform, component
// lookups) and Behaviour (a component that can be enabled and disabled).
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;

        public Transform transform => go?.transform;

        internal override string GetNameStandIn() => go != null ? go.name : base.GetNameStandIn();

        internal override void SetNameStandIn(string value)
        {
            if (go != null)
            {
                go.name = value;
            }
            else
            {
                base.SetNameStandIn(value);
            }
        }

        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);

        // Hooks for the stand-in's own components (the engine's built-in behaviour).
        // Called when the component is added to an object (not when it is cloned).
        internal virtual void OnAttachedStandIn()
        {
        }

        // Called when the object becomes active in the scene.
        internal virtual void OnActivatedStandIn()
        {
        }

        // Called when the object stops being active in the scene.
        internal virtual void OnDeactivatedStandIn()
        {
        }

        // Called once per frame, after Update, while the object is active in the scene.
        internal virtual void TickStandIn(float deltaTime)
        {
        }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;

        public bool enabled
        {
            get
            {
                return _enabled;
            }
            set
            {
                if (_enabled == value)
                {
                    return;
                }
                _enabled = value;
                Lifecycle.EnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled => _enabled && go != null && go.activeInHierarchy;
    }
}
