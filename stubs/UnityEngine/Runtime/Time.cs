// Stand-in for UnityEngine's Time: frame time in fixed steps of 1/30 s, scaled by timeScale.
namespace UnityEngine
{
    public static class Time
    {
        private static float s_timeScale = 1f;
        private static float s_deltaTime = -1f;
        private static double s_time;
        private static double s_unscaledTime;

        // The step of the current frame times the timeScale in force when the frame began.
        public static float deltaTime => s_deltaTime >= 0f ? s_deltaTime : EngineLoop.Step * s_timeScale;

        // Sum of the scaled frame steps so far.
        public static float time => (float)s_time;

        public static float timeScale
        {
            get { return s_timeScale; }
            set { s_timeScale = value < 0f ? 0f : value; }
        }

        internal static float unscaledTime => (float)s_unscaledTime;

        internal static double timeExact => s_time;

        internal static void BeginFrame(float step)
        {
            s_deltaTime = step * s_timeScale;
            s_time += s_deltaTime;
            s_unscaledTime += step;
        }
    }
}
