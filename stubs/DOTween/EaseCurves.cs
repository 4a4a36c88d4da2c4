// Replaces DOTween's ease functions: the standard curves for the eases the game uses.
using System;

namespace DG.Tweening
{
    internal static class EaseCurves
    {
        const float Overshoot = 1.70158f;

        // t is the linear progress 0..1 within one loop; the result is the eased progress.
        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InSine:
                    return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutBack:
                    t -= 1f;
                    return t * t * ((Overshoot + 1f) * t + Overshoot) + 1f;
                case Ease.InOutBack:
                    {
                        float s = Overshoot * 1.525f;
                        t *= 2f;
                        if (t < 1f)
                        {
                            return 0.5f * (t * t * ((s + 1f) * t - s));
                        }
                        t -= 2f;
                        return 0.5f * (t * t * ((s + 1f) * t + s) + 2f);
                    }
                default:
                    return -t * (t - 2f);
            }
        }
    }
}
