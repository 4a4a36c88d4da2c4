// Stand-in for UnityEngine.UI: Graphic (colour), Image, Text, Button (onClick, invoked by the host)
// and GraphicRaycaster. Nothing is drawn; the host prints texts.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Image : Graphic
    {
    }

    public class Text : Graphic
    {
        private string _text = string.Empty;

        public string text
        {
            get { return _text; }
            set { _text = value ?? string.Empty; }
        }
    }

    public class Button : MonoBehaviour
    {
        private Image _image;

        public UnityEvent onClick { get; } = new UnityEvent();

        // The image drawn for the button: the one set, or the Image on the same object.
        public Image image
        {
            get { return _image != null ? _image : GetComponent<Image>(); }
            set { _image = value; }
        }
    }

    public class GraphicRaycaster : MonoBehaviour
    {
    }
}
