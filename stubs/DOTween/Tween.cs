// Replaces DOTween's Tween: the timeline shared by tweeners and sequences (delay, loops, play state,
// callbacks, restart and kill).
namespace DG.Tweening
{
    public abstract class Tween
    {
        public TweenCallback onComplete;
        internal TweenCallback onUpdate;
        internal readonly UnityEngine.Object target;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease;
        internal float delay;
        internal bool autoKill = true;
        internal Sequence parent;
        internal float insertAt;
        internal bool started;
        internal bool completed;
        internal bool killed;
        bool playing = true;
        float delayElapsed;
        int loopIndex;
        float position;

        internal Tween(UnityEngine.Object target, float duration, Ease ease)
        {
            this.target = target;
            this.duration = duration > 0f ? duration : 0f;
            this.ease = ease;
            TweenManager.Add(this);
        }

        // Loops as played; a sequence plays an endless child once.
        internal int Loops
        {
            get { return parent != null && loops < 0 ? 1 : loops; }
        }

        internal float FullDuration
        {
            get { return duration * Loops; }
        }

        internal abstract void Startup();

        // Applies the value at pos seconds into the given loop.
        internal abstract void ApplyAt(int loop, float pos);

        internal abstract bool TargetsAlive();

        public bool IsPlaying()
        {
            return !killed && playing && !completed;
        }

        public void Play()
        {
            if (!killed)
            {
                playing = true;
            }
        }

        internal void Pause()
        {
            playing = false;
        }

        public void Restart(bool includeDelay = true)
        {
            if (killed)
            {
                return;
            }
            Rewind();
            delayElapsed = includeDelay ? 0f : delay;
            playing = true;
        }

        /// <summary>
        /// DOTween's Kill(true) first jumps the tween to its end and fires onComplete; here
        /// complete is ignored, so the target stays where the tween left it and onComplete does not
        /// run.
        /// </summary>
        public void Kill(bool complete = false)
        {
            if (killed)
            {
                return;
            }
            killed = true;
            playing = false;
            TweenManager.Remove(this);
            OnKilled();
        }

        internal virtual void OnKilled()
        {
        }

        // Back to the start value of the first loop, without callbacks.
        internal virtual void Rewind()
        {
            if (started)
            {
                ApplyAt(0, 0f);
            }
            ResetTime();
        }

        internal void ResetTime()
        {
            loopIndex = 0;
            position = 0f;
            completed = false;
        }

        // One frame of a top-level tween.
        internal void Update(float dt)
        {
            if (killed || !playing || completed)
            {
                return;
            }
            if (!TargetsAlive())
            {
                Kill();
                return;
            }
            if (delayElapsed < delay)
            {
                delayElapsed += dt;
                if (delayElapsed < delay)
                {
                    return;
                }
                dt = delayElapsed - delay;
            }
            if (!started)
            {
                started = true;
                Startup();
            }
            int n = Loops;
            position += dt;
            if (duration <= 0f)
            {
                loopIndex = n > 0 ? n - 1 : 0;
            }
            else
            {
                while (position >= duration && (n < 0 || loopIndex < n - 1))
                {
                    position -= duration;
                    loopIndex++;
                }
            }
            bool done = n >= 0 && loopIndex >= n - 1 && position >= duration;
            Step(loopIndex, done ? duration : position, done, true);
        }

        // Moves a sequence child to local seconds from its own start.
        internal void GotoLocal(float local)
        {
            int n = Loops;
            if (local >= FullDuration || duration <= 0f)
            {
                Step(n - 1, duration, true, false);
                return;
            }
            int loop = (int)(local / duration);
            if (loop > n - 1)
            {
                loop = n - 1;
            }
            Step(loop, local - loop * duration, false, false);
        }

        void Step(int loop, float pos, bool done, bool mayAutoKill)
        {
            loopIndex = loop;
            position = pos;
            ApplyAt(loop, pos);
            TweenManager.Call(onUpdate);
            if (done)
            {
                completed = true;
                TweenManager.Call(onComplete);
                if (mayAutoKill && autoKill && parent == null)
                {
                    Kill();
                }
            }
        }
    }
}
