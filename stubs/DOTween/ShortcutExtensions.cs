// Replaces DOTween's ShortcutExtensions (part): kill/pause/play by target and the value helpers the
// shortcuts share.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static partial class ShortcutExtensions
    {
        /// <summary>
        /// DOTween's DOKill, DOPause and DOPlay return the number of tweens they affected; these
        /// return nothing, and complete goes to Kill, which ignores it.
        /// </summary>
        public static void DOKill(this Component target, bool complete = false)
        {
            foreach (Tween t in TweenManager.OnTarget(target))
            {
                t.Kill(complete);
            }
        }

        public static void DOPause(this Component target)
        {
            foreach (Tween t in TweenManager.OnTarget(target))
            {
                t.Pause();
            }
        }

        public static void DOPlay(this Component target)
        {
            foreach (Tween t in TweenManager.OnTarget(target))
            {
                t.Play();
            }
        }

        // A tween from the value read at start to end(start); Incremental loops add the change per loop.
        static Tweener To<T>(Component target, float duration, Func<T> get, Action<T> set, Func<T, T> end,
            Func<T, T, float, T> lerp)
        {
            T from = default(T);
            T to = default(T);
            return new Tweener(target, duration,
                () =>
                {
                    from = get();
                    to = end(from);
                },
                (e, k) => set(lerp(from, to, e + k)));
        }

        static float Lerp(float a, float b, float t)
        {
            return a + (b - a) * t;
        }

        static Vector2 Lerp(Vector2 a, Vector2 b, float t)
        {
            return new Vector2(Lerp(a.x, b.x, t), Lerp(a.y, b.y, t));
        }

        static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(Lerp(a.x, b.x, t), Lerp(a.y, b.y, t), Lerp(a.z, b.z, t));
        }

        static Color Lerp(Color a, Color b, float t)
        {
            return new Color(Lerp(a.r, b.r, t), Lerp(a.g, b.g, t), Lerp(a.b, b.b, t), Lerp(a.a, b.a, t));
        }

        static Vector3 Add(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }
    }
}
