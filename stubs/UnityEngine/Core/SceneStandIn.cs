// Stand-in for the engine's scene queries: GameObject.Find over the active scene objects, and (as
// stand-in extras for the host) the list of scene objects and their paths.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public static class SceneStandIn
    {
        // Every scene object (active or not, not destroyed), in creation order.
        public static IReadOnlyList<GameObject> All => Lifecycle.objects.ToArray();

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

        internal static GameObject FindActive(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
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
