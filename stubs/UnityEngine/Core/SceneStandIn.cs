// Stand-in for the engine's scene queries: GameObject.Find over the active scene objects, and (as
// stand-in extras for the host) the list of scene objects, their paths and lookup by path.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public static class SceneStandIn
    {
        // Every scene object (active or not, not destroyed), in creation order.
        public static IReadOnlyList<GameObject> All => Lifecycle.objects.ToArray();

        // The scene objects without a parent, in creation order.
        public static IReadOnlyList<GameObject> Roots
        {
            get
            {
                List<GameObject> roots = new List<GameObject>();
                foreach (GameObject go in Lifecycle.objects)
                {
                    if (go.transform.parent == null)
                    {
                        roots.Add(go);
                    }
                }
                return roots;
            }
        }

        // Names from the root down, joined by '/'.
        public static string PathOf(GameObject go)
        {
            StringBuilder sb = new StringBuilder(go.name);
            for (Transform t = go.transform.parent; t != null; t = t.parent)
            {
                sb.Insert(0, t.name + "/");
            }
            return sb.ToString();
        }

        // The first scene object with this full path from its root, active or not.
        public static GameObject Find(string path)
        {
            string trimmed = path.TrimStart('/');
            int slash = trimmed.IndexOf('/');
            string rootName = slash < 0 ? trimmed : trimmed.Substring(0, slash);
            foreach (GameObject root in Roots)
            {
                if (root.name != rootName)
                {
                    continue;
                }
                if (slash < 0)
                {
                    return root;
                }
                Transform t = root.transform.Find(trimmed.Substring(slash + 1));
                if (t != null)
                {
                    return t.gameObject;
                }
            }
            return null;
        }

        internal static GameObject FindActive(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            if (name.IndexOf('/') >= 0)
            {
                string trimmed = name.TrimStart('/');
                bool fromRoot = name.StartsWith("/");
                foreach (GameObject go in Lifecycle.objects)
                {
                    if (!go.activeInHierarchy || (fromRoot && go.transform.parent != null))
                    {
                        continue;
                    }
                    int slash = trimmed.IndexOf('/');
                    if (go.name != trimmed.Substring(0, slash))
                    {
                        continue;
                    }
                    Transform t = go.transform.Find(trimmed.Substring(slash + 1));
                    if (t != null && t.gameObject.activeInHierarchy)
                    {
                        return t.gameObject;
                    }
                }
                return null;
            }
            foreach (GameObject go in Lifecycle.objects)
            {
                if (go.name == name && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }
    }
}
