// Stand-in for UnityEngine's coroutines: Coroutine (a running routine), WaitForSeconds (scaled
// time) and the runner. A routine resumes at the earliest in the next frame: after `yield return
// null`, when its WaitForSeconds has passed, or when a WWW is done.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Running coroutines sit in one shared list. Start takes the first step at once, and each
    /// frame RunFrame steps those whose wait has ended, at most once per frame, then drops finished
    /// ones.
    /// </summary>
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal bool done;
        internal int lastStepFrame;
        internal object wait;
        internal double waitUntil;

        internal Coroutine()
        {
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    internal static class Coroutines
    {
        private static readonly List<Coroutine> s_running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                throw new NullReferenceException("StartCoroutine: routine is null");
            }
            if (owner.gameObject == null || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, root = routine };
            s_running.Add(c);
            Step(c);
            return c;
        }

        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine c in s_running)
            {
                if (!c.done && ReferenceEquals(c.owner, owner) && ReferenceEquals(c.root, routine))
                {
                    Finish(c);
                }
            }
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in s_running)
            {
                if (!c.done && ReferenceEquals(c.owner, owner))
                {
                    Finish(c);
                }
            }
        }

        private static void Finish(Coroutine c)
        {
            c.done = true;
            c.wait = null;
        }

        // Runs the routine until it yields something to wait for, or ends.
        private static void Step(Coroutine c)
        {
            c.lastStepFrame = EngineLoop.FrameCount;
            bool more;
            try
            {
                more = c.root.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogExceptionStandIn(e);
                Finish(c);
                return;
            }
            if (c.done)
            {
                return;
            }
            if (!more)
            {
                Finish(c);
                return;
            }
            object yielded = c.root.Current;
            c.wait = yielded;
            if (yielded is WaitForSeconds w)
            {
                c.waitUntil = Time.timeExact + w.seconds;
            }
        }

        private static bool Ready(Coroutine c)
        {
            if (EngineLoop.FrameCount <= c.lastStepFrame)
            {
                return false;
            }
            switch (c.wait)
            {
                case WaitForSeconds _:
                    // A small tolerance keeps float steps of 1/30 s from adding a frame.
                    return Time.timeExact >= c.waitUntil - 1e-4;
                case WWW www:
                    return www.isDone;
                // In Unity, yielding a nested IEnumerator or Coroutine waits for it to finish.
                // Here any such yield, and WaitForEndOfFrame or WaitForFixedUpdate, just resumes
                // the next frame.
                default:
                    return true;
            }
        }

        // The coroutine phase of a frame.
        internal static void RunFrame()
        {
            foreach (Coroutine c in s_running.ToArray())
            {
                if (!c.done && Ready(c))
                {
                    Step(c);
                }
            }
            s_running.RemoveAll(c => c.done);
        }
    }
}
