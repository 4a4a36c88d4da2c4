// Stand-in for UnityEngine's Camera (orthographic, half-height 9.6 world units over a 1080x1920
// screen, centred on the camera object), Canvas, CanvasGroup and the renderers (SpriteRenderer,
// MeshRenderer, ParticleSystemRenderer): data only, nothing is drawn.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        internal const float ScreenWidth = 1080f;
        internal const float ScreenHeight = 1920f;

        // Half the height of the view in world units.
        public float orthographicSize { get; set; } = 9.6f;

        // Screen pixels (origin bottom left) to world units; z is the distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfHeight = orthographicSize;
            float halfWidth = halfHeight * ScreenWidth / ScreenHeight;
            Vector3 c = transform.position;
            return new Vector3(
                c.x + (position.x / ScreenWidth * 2f - 1f) * halfWidth,
                c.y + (position.y / ScreenHeight * 2f - 1f) * halfHeight,
                c.z + position.z);
        }
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
    }

    public class Renderer : Component
    {
        public int sortingOrder { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }

        public Color color { get; set; } = Color.white;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class ParticleSystemRenderer : Renderer
    {
    }
}
