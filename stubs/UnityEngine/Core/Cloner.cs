// Stand-in for the engine's Instantiate: deep-copies a GameObject hierarchy with its components.
// Copied as the engine serializes: for the game's scripts their public fields (value types, strings,
// engine objects and arrays of these), for the engine's own components their state. References to objects inside the copied hierarchy are remapped to the copy; other
// engine objects are kept; anything else keeps the value the new script's constructor gave it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Copies a GameObject tree in two passes. First, CloneTree builds the copied objects and
    /// components, recording each original-to-copy pair in a map. Then CopyFields copies field
    /// values, remapping references through that map. The copy enters the scene only when it has no
    /// parent or its parent is in the scene.
    /// </summary>
    internal static class Cloner
    {
        private static readonly object Skip = new object();

        internal static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            if (ReferenceEquals(original, null))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                Object asset = original.CloneAssetStandIn();
                asset.name = original.name + "(Clone)";
                return (T)asset;
            }

            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<(Component from, Component to)> pairs = new List<(Component, Component)>();
            GameObject root = CloneTree(source, map, pairs);
            root.name = source.name + "(Clone)";
            foreach ((Component from, Component to) in pairs)
            {
                CopyFields(from, to, map);
            }

            if (parent != null)
            {
                root.transform.AttachRaw(parent);
            }
            else if (source.transform.parent != null)
            {
                // A copy of a child becomes a root where the original is in the world.
                root.transform.localPosition = source.transform.position;
                root.transform.localRotation = source.transform.rotation;
                root.transform.localScale = source.transform.lossyScale;
            }

            if (parent == null || parent.gameObject.inScene)
            {
                Lifecycle.EnterScene(root);
                if (root.activeInHierarchy)
                {
                    Lifecycle.Activate(root);
                }
            }
            return original is GameObject ? (T)(object)root : (T)map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            GameObject copy = new GameObject(source.name, source.transform is RectTransform, false);
            copy.tag = source.tag;
            copy.SetActiveSilently(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.CopyLocalsFrom(source.transform);
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed)
                {
                    continue;
                }
                Component cc = GameObject.CreateComponent(c.GetType());
                copy.AttachRaw(cc);
                map[c] = cc;
                pairs.Add((c, cc));
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map, pairs);
                childCopy.transform.AttachRaw(copy.transform);
            }
            return copy;
        }

        private static bool IsEngineType(Type t) => t.Assembly == typeof(Object).Assembly;

        private static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            const BindingFlags declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour))
                {
                    continue;
                }
                bool engine = IsEngineType(t);
                foreach (FieldInfo f in t.GetFields(declared))
                {
                    if (f.IsLiteral || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false))
                    {
                        continue;
                    }
                    // Private fields marked [SerializeField] are skipped here, whereas Unity
                    // copies them.
                    if (!engine && !f.IsPublic)
                    {
                        continue;
                    }
                    if (engine && !(f.FieldType.IsValueType || f.FieldType == typeof(string) || typeof(Object).IsAssignableFrom(f.FieldType)))
                    {
                        continue;
                    }
                    object value = CopyValue(f.GetValue(from), f.FieldType, map);
                    if (!ReferenceEquals(value, Skip))
                    {
                        f.SetValue(to, value);
                    }
                }
            }
        }

        /// <summary>
        /// Unity also copies List&lt;T&gt; fields and fields of [Serializable] classes; this stub
        /// copies only value types, strings, engine objects and one-dimensional arrays of these, so
        /// other fields keep the value the new script's constructor gave them.
        /// </summary>
        private static bool IsCopiable(Type t)
        {
            if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && IsCopiable(t.GetElementType());
            }
            return false;
        }

        private static object CopyValue(object value, Type declaredType, Dictionary<object, object> map)
        {
            if (!IsCopiable(declaredType))
            {
                return Skip;
            }
            if (value == null || declaredType.IsValueType || value is string)
            {
                return value;
            }
            if (value is Object o)
            {
                return map.TryGetValue(o, out object mapped) ? mapped : o;
            }
            Array array = (Array)value;
            Type element = declaredType.GetElementType();
            Array copy = Array.CreateInstance(element, array.Length);
            for (int i = 0; i < array.Length; i++)
            {
                copy.SetValue(CopyValue(array.GetValue(i), element, map), i);
            }
            return copy;
        }
    }
}
