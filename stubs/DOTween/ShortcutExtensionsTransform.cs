// Replaces DOTween's ShortcutExtensions (part): move, scale and rotate tweens on a Transform.
using UnityEngine;

namespace DG.Tweening
{
    public static partial class ShortcutExtensions
    {
        /// <summary>
        /// DOTween's DOMove and DOMoveX also take an optional snapping flag that rounds to whole
        /// units; these have none, so only DOMoveY can snap.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, duration, () => target.position, v => target.position = v, s => endValue, Lerp);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
        {
            return To(target, duration, () => target.position.x, x =>
            {
                Vector3 p = target.position;
                target.position = new Vector3(x, p.y, p.z);
            }, s => endValue, Lerp);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return To(target, duration, () => target.position.y, y =>
            {
                Vector3 p = target.position;
                target.position = new Vector3(p.x, snapping ? (float)System.Math.Round(y) : y, p.z);
            }, s => endValue, Lerp);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, duration, () => target.localScale, v => target.localScale = v, s => endValue, Lerp);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return To(target, duration, () => target.localScale.x, x =>
            {
                Vector3 s = target.localScale;
                target.localScale = new Vector3(x, s.y, s.z);
            }, s => endValue, Lerp);
        }

        // Turns the shortest way from the current angles to endValue.
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            // DOTween's DORotate and DOLocalRotate also take a RotateMode that defaults to Fast;
            // these have no such parameter, so the FastBeyond360 and axis-adding modes cannot be
            // asked for.
            return To(target, duration, () => target.eulerAngles, v => target.rotation = Quaternion.Euler(v),
                s => Shortest(s, endValue), Lerp);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, duration, () => target.localEulerAngles, v => target.localRotation = Quaternion.Euler(v),
                s => Shortest(s, endValue), Lerp);
        }

        // Adds its rotation step by step, so it combines with other rotations of the target.
        public static Tweener DOBlendableLocalRotateBy(this Transform target, Vector3 byValue, float duration)
        {
            Vector3 applied = new Vector3(0f, 0f, 0f);
            return new Tweener(target, duration, () => applied = new Vector3(0f, 0f, 0f), (e, k) =>
            {
                Vector3 now = Lerp(new Vector3(0f, 0f, 0f), byValue, e + k);
                Vector3 step = new Vector3(now.x - applied.x, now.y - applied.y, now.z - applied.z);
                applied = now;
                target.localRotation = Quaternion.Euler(Add(target.localEulerAngles, step));
            });
        }

        static Vector3 Shortest(Vector3 from, Vector3 to)
        {
            return new Vector3(from.x + Wrap(to.x - from.x), from.y + Wrap(to.y - from.y), from.z + Wrap(to.z - from.z));
        }

        static float Wrap(float angle)
        {
            angle %= 360f;
            if (angle > 180f)
            {
                angle -= 360f;
            }
            else if (angle < -180f)
            {
                angle += 360f;
            }
            return angle;
        }
    }
}
