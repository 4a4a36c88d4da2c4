// Stand-in for UnityEngine's Input: the mouse/touch pointer, whose state the host sets between frames
// with SetPointer. GetMouseButtonDown/Up are true during the first frame after a press/release.
namespace UnityEngine
{
    public static class Input
    {
        private static Vector3 s_position;
        private static bool s_held;
        private static bool s_pressedSinceFrame;
        private static bool s_releasedSinceFrame;
        private static bool s_downThisFrame;
        private static bool s_upThisFrame;

        public static Vector3 mousePosition => s_position;

        public static bool GetMouseButton(int button) => button == 0 && s_held;

        public static bool GetMouseButtonDown(int button) => button == 0 && s_downThisFrame;

        public static bool GetMouseButtonUp(int button) => button == 0 && s_upThisFrame;

        // Stand-in extra: the host moves the pointer (screen pixels, origin bottom left) and
        // presses or releases it.
        public static void SetPointer(Vector3 screenPos, bool down)
        {
            s_position = screenPos;
            if (down && !s_held)
            {
                s_pressedSinceFrame = true;
            }
            else if (!down && s_held)
            {
                s_releasedSinceFrame = true;
            }
            s_held = down;
        }

        internal static void BeginFrame()
        {
            s_downThisFrame = s_pressedSinceFrame;
            s_upThisFrame = s_releasedSinceFrame;
            s_pressedSinceFrame = false;
            s_releasedSinceFrame = false;
        }
    }
}
