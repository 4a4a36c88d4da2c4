// Replaces DOTween's ShortcutExtensions (part): position and rotation shakes that end where they started.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static partial class ShortcutExtensions
    {
        static readonly System.Random shakeRandom = new System.Random(1);

        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato,
            float randomness, bool snapping, bool fadeOut)
        {
            return Shake(target, duration, strength, vibrato, randomness, fadeOut, () => target.localPosition, v =>
                target.localPosition = snapping
                    ? new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z))
                    : v);
        }

        public static Tweener DOShakeRotation(this Transform target, float duration, Vector3 strength, int vibrato,
            float randomness, bool fadeOut)
        {
            return Shake(target, duration, strength, vibrato, randomness, fadeOut, () => target.localEulerAngles,
                v => target.localRotation = Quaternion.Euler(v));
        }

        // Passes through vibrato-per-second offsets (each roughly opposite the last, turned by up to
        // randomness degrees, shrinking when fadeOut) and back to the start value.
        static Tweener Shake(Transform target, float duration, Vector3 strength, int vibrato, float randomness,
            bool fadeOut, Func<Vector3> get, Action<Vector3> set)
        {
            Vector3 start = new Vector3(0f, 0f, 0f);
            Vector3[] points = null;
            return new Tweener(target, duration, () =>
            {
                start = get();
                int n = Math.Max(2, (int)(vibrato * duration));
                points = new Vector3[n];
                for (int i = 0; i < n - 1; i++)
                {
                    float size = (i % 2 == 0 ? 1f : -1f) * (fadeOut ? 1f - (float)i / (n - 1) : 1f);
                    points[i] = new Vector3(strength.x * size * Swerve(randomness), strength.y * size * Swerve(randomness),
                        strength.z * size * Swerve(randomness));
                }
                points[n - 1] = new Vector3(0f, 0f, 0f);
            }, (e, k) =>
            {
                float s = Math.Min(Math.Max(e, 0f), 1f) * points.Length;
                int i = Math.Min((int)s, points.Length - 1);
                Vector3 from = i == 0 ? new Vector3(0f, 0f, 0f) : points[i - 1];
                set(Add(start, Lerp(from, points[i], s - i)));
            }, Ease.Linear);
        }

        // How much of a swing stays on its axis after turning it by a random angle up to randomness degrees.
        static float Swerve(float randomness)
        {
            double angle = (shakeRandom.NextDouble() * 2.0 - 1.0) * randomness * Math.PI / 180.0;
            return (float)Math.Cos(angle);
        }
    }
}
