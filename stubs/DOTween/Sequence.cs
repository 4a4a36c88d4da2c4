// Replaces DOTween's Sequence: a timeline that owns and drives the tweens inserted or appended to it.
using System.Collections.Generic;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        readonly List<Tween> children = new List<Tween>();
        int lastLoop;

        internal Sequence()
            : base(null, 0f, Ease.Linear)
        {
        }

        public Sequence Insert(float atPosition, Tween t)
        {
            // DOTween logs an error and leaves the sequence unchanged for a null, killed or
            // already nested tween, and for any addition once the sequence has started; this stub
            // skips the first kinds silently and never locks, so tweens can be added while it
            // plays.
            if (t == null || t.killed || t.parent != null || t == this)
            {
                return this;
            }
            TweenManager.Remove(t);
            t.parent = this;
            t.insertAt = atPosition + t.delay;
            t.delay = 0f;
            children.Add(t);
            float end = t.insertAt + t.FullDuration;
            if (end > duration)
            {
                duration = end;
            }
            return this;
        }

        public Sequence Append(Tween t)
        {
            return Insert(duration, t);
        }

        internal override void Startup()
        {
        }

        /// <summary>
        /// The sequence's own loopType is never read: each new loop rewinds the children and
        /// replays them forward, whereas DOTween plays a Yoyo sequence backwards on every other
        /// loop.
        /// </summary>
        internal override void ApplyAt(int loop, float pos)
        {
            if (loop != lastLoop)
            {
                RewindChildren();
                lastLoop = loop;
            }
            for (int i = 0; i < children.Count && !killed; i++)
            {
                Tween t = children[i];
                float local = pos - t.insertAt;
                if (local < 0f || t.completed)
                {
                    continue;
                }
                if (!t.started)
                {
                    t.started = true;
                    t.Startup();
                }
                // At the sequence's end every child completes, whatever its start's rounding.
                t.GotoLocal(pos >= duration ? t.FullDuration : local);
            }
        }

        internal override bool TargetsAlive()
        {
            foreach (Tween t in children)
            {
                if (!t.TargetsAlive())
                {
                    return false;
                }
            }
            return true;
        }

        internal override void Rewind()
        {
            RewindChildren();
            lastLoop = 0;
            ResetTime();
        }

        void RewindChildren()
        {
            for (int i = children.Count - 1; i >= 0; i--)
            {
                children[i].Rewind();
            }
        }

        internal override void OnKilled()
        {
            foreach (Tween t in children)
            {
                t.killed = true;
            }
        }
    }
}
