// Stand-in for TextMeshPro's world-space text component: text, colour and sorting order (kept on the
// MeshRenderer it brings along on its object, as the real component requires one). Nothing is drawn.
using UnityEngine;

namespace TMPro
{
    public class TextMeshPro : MonoBehaviour
    {
        private string _text = string.Empty;

        public string text
        {
            get { return _text; }
            set { _text = value ?? string.Empty; }
        }

        public Color color { get; set; } = Color.white;

        public int sortingOrder
        {
            get
            {
                MeshRenderer r = GetComponent<MeshRenderer>();
                return r != null ? r.sortingOrder : 0;
            }
            set
            {
                MeshRenderer r = GetComponent<MeshRenderer>();
                if (r != null)
                {
                    r.sortingOrder = value;
                }
            }
        }

        internal override void OnAttachedStandIn()
        {
            if (gameObject.GetComponent<MeshRenderer>() == null)
            {
                gameObject.AddComponent<MeshRenderer>();
            }
        }
    }
}
