// Stand-in for UnityEngine's Mathf: the float helpers the game uses (clamping, rounding, powers).
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public static float Pow(float f, float p) => (float)Math.Pow(f, p);

        public static float Clamp01(float value) => value < 0f ? 0f : (value > 1f ? 1f : value);

        public static float Clamp(float value, float min, float max) => value < min ? min : (value > max ? max : value);

        public static int Max(int a, int b) => a > b ? a : b;

        public static float Min(float a, float b) => a < b ? a : b;

        public static float Floor(float f) => (float)Math.Floor(f);

        // A value halfway between two integers goes to the even one, as in the engine.
        public static float Round(float f) => (float)Math.Round(f);

        public static int CeilToInt(float f) => (int)Math.Ceiling(f);
    }
}
