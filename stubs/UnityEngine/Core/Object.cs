// Stand-in for UnityEngine's Object: the base of engine objects, with name, Instantiate (deep copy of
// a hierarchy, see Cloner), Destroy (at the end of the frame) and DontDestroyOnLoad. As in the
// engine, a destroyed object compares equal to null.
using System;

namespace UnityEngine
{
    public class Object
    {
        private string _name = string.Empty;

        // Set once the object has been destroyed (end of the frame in which Destroy was called).
        internal bool destroyed;

        public string name
        {
            get { return GetNameStandIn(); }
            set { SetNameStandIn(value); }
        }

        internal virtual string GetNameStandIn() => _name;

        internal virtual void SetNameStandIn(string value)
        {
            _name = value ?? string.Empty;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Cloner.Instantiate(original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Cloner.Instantiate(original, parent);
        }

        public static void Destroy(Object obj)
        {
            Lifecycle.Destroy(obj);
        }

        // There is a single scene that is never unloaded, so every object already survives.
        public static void DontDestroyOnLoad(Object target)
        {
        }

        internal Object CloneAssetStandIn()
        {
            Object copy = (Object)MemberwiseClone();
            copy.destroyed = false;
            return copy;
        }

        private static bool IsAlive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

        public static bool operator ==(Object a, Object b)
        {
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
            {
                return !IsAlive(ReferenceEquals(a, null) ? b : a);
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other)
        {
            if (other == null)
            {
                return destroyed;
            }
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode() => base.GetHashCode();

        public override string ToString() => name + " (" + GetType().FullName + ")";
    }
}
