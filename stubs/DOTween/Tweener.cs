// Replaces DOTween's Tweener: one value driven from a start (taken when it starts) towards an end,
// with ease and Restart/Yoyo/Incremental loops.
using System;

namespace DG.Tweening
{
    public class Tweener : Tween
    {
        readonly Action startup;
        readonly Action<float, int> apply;

        // startup takes the start value; apply gets the eased progress and the loops to add (Incremental).
        internal Tweener(UnityEngine.Object target, float duration, Action startup, Action<float, int> apply,
            Ease ease = Ease.OutQuad)
            : base(target, duration, ease)
        {
            this.startup = startup;
            this.apply = apply;
        }

        internal override void Startup()
        {
            startup();
        }

        internal override void ApplyAt(int loop, float pos)
        {
            float t = duration > 0f ? pos / duration : 1f;
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
            {
                t = 1f - t;
            }
            apply(EaseCurves.Evaluate(ease, t), loopType == LoopType.Incremental ? loop : 0);
        }

        internal override bool TargetsAlive()
        {
            return TweenManager.IsAlive(target);
        }
    }
}
