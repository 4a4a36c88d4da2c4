// Stand-in for UnityEngine's Transform (position, rotation and scale, local and through the parent
// chain; hierarchy with SetParent and Find by '/' path) and RectTransform (UI node: anchoredPosition is
// the local x,y; offsets are stored).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        private Vector3 _localPosition = Vector3.zero;
        private Quaternion _localRotation = Quaternion.identity;
        private Vector3 _localScale = Vector3.one;
        private Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        internal Transform()
        {
        }

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value); }
        }

        public Vector3 localPosition
        {
            get { return _localPosition; }
            set { _localPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return _localRotation; }
            set { _localRotation = value; }
        }

        public Vector3 localScale
        {
            get { return _localScale; }
            set { _localScale = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return _localRotation.eulerAngles; }
            set { _localRotation = Quaternion.Euler(value); }
        }

        public Vector3 position
        {
            get { return _parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
            set { _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
            set { _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        // World scale, ignoring the skew that rotated parents with uneven scale would add.
        internal Vector3 lossyScale => _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale);

        /// <summary>
        /// This is internal here, whereas Unity's Transform.TransformPoint is public.
        /// </summary>
        internal Vector3 TransformPoint(Vector3 point)
        {
            Vector3 p = _localRotation * Vector3.Scale(_localScale, point) + _localPosition;
            return _parent == null ? p : _parent.TransformPoint(p);
        }

        /// <summary>
        /// This is internal here, whereas Unity's Transform.InverseTransformPoint is public.
        /// </summary>
        internal Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 p = _parent == null ? point : _parent.InverseTransformPoint(point);
            p = Quaternion.Inverse(_localRotation) * (p - _localPosition);
            return Divide(p, _localScale);
        }

        private static Vector3 Divide(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
        }

        // Keeps the world position, rotation and scale, as the engine does.
        public void SetParent(Transform parent) => SetParent(parent, true);

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, _parent))
            {
                return;
            }
            for (Transform t = parent; t != null; t = t._parent)
            {
                if (ReferenceEquals(t, this))
                {
                    Debug.LogError("SetParent: a transform cannot become a child of itself or of its own child (" + name + ")");
                    return;
                }
            }
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            bool was = gameObject.activeInHierarchy;
            AttachRaw(parent);
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                _localScale = parent == null ? worldScale : Divide(worldScale, parent.lossyScale);
            }
            Lifecycle.ActiveChanged(gameObject, was);
        }

        // Moves this node under parent (or to the root) keeping its local values, with no messages.
        internal void AttachRaw(Transform parent)
        {
            _parent?.children.Remove(this);
            _parent = parent;
            parent?.children.Add(this);
        }

        // Direct child by name, or a descendant by a path of names separated by '/'. Inactive
        // nodes are found too.
        public Transform Find(string n)
        {
            Transform current = this;
            foreach (string part in n.Split('/'))
            {
                if (part.Length == 0)
                {
                    continue;
                }
                Transform next = null;
                foreach (Transform child in current.children)
                {
                    if (child.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }

        internal void SetParentField(Transform parent)
        {
            _parent = parent;
        }

        internal virtual void CopyLocalsFrom(Transform source)
        {
            _localPosition = source._localPosition;
            _localRotation = source._localRotation;
            _localScale = source._localScale;
        }
    }

    public class RectTransform : Transform
    {
        internal RectTransform()
        {
        }

        // Where the anchors put the element in its parent (the prefab's anchor key; the parent's
        // centre by default): the anchored position is measured from there.
        internal Vector2 anchorPoint;

        public Vector2 anchoredPosition
        {
            get
            {
                Vector3 p = localPosition;
                return new Vector2(p.x - anchorPoint.x, p.y - anchorPoint.y);
            }
            set
            {
                localPosition = new Vector3(anchorPoint.x + value.x, anchorPoint.y + value.y, localPosition.z);
            }
        }

        /// <summary>
        /// Here offsetMin and offsetMax only hold what was last set, and setting them moves
        /// nothing; in Unity they are derived from the anchors, anchoredPosition and sizeDelta, and
        /// setting them moves and resizes the rectangle.
        /// </summary>
        public Vector2 offsetMin { get; set; }

        public Vector2 offsetMax { get; set; }

        internal override void CopyLocalsFrom(Transform source)
        {
            base.CopyLocalsFrom(source);
            if (source is RectTransform rect)
            {
                anchorPoint = rect.anchorPoint;
                offsetMin = rect.offsetMin;
                offsetMax = rect.offsetMax;
            }
        }
    }
}
