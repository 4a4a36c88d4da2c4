// Replaces DOTween's ShortcutExtensions (part): anchored-position, colour and fade tweens on UI and renderers.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static partial class ShortcutExtensions
    {
        /// <summary>
        /// DOTween's DOAnchorPos, DOAnchorPosX and DOAnchorPosY also take an optional snapping flag
        /// that rounds to whole units; these have none and never round.
        /// </summary>
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
        {
            return To(target, duration, () => target.anchoredPosition, v => target.anchoredPosition = v, s => endValue,
                Lerp);
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration)
        {
            return To(target, duration, () => target.anchoredPosition.x,
                x => target.anchoredPosition = new Vector2(x, target.anchoredPosition.y), s => endValue, Lerp);
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration)
        {
            return To(target, duration, () => target.anchoredPosition.y,
                y => target.anchoredPosition = new Vector2(target.anchoredPosition.x, y), s => endValue, Lerp);
        }

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return To(target, duration, () => target.color, c => target.color = c, s => endValue, Lerp);
        }

        public static Tweener DOColor(this TextMeshPro target, Color endValue, float duration)
        {
            return To(target, duration, () => target.color, c => target.color = c, s => endValue, Lerp);
        }

        // Fades change alpha only; the colour channels stay as they are at each step.
        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return To(target, duration, () => target.color.a, a => target.color = WithAlpha(target.color, a),
                s => endValue, Lerp);
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return To(target, duration, () => target.color.a, a => target.color = WithAlpha(target.color, a),
                s => endValue, Lerp);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return To(target, duration, () => target.alpha, a => target.alpha = a, s => endValue, Lerp);
        }

        static Color WithAlpha(Color c, float a)
        {
            return new Color(c.r, c.g, c.b, a);
        }
    }
}
