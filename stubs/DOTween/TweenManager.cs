// Replaces DOTween's tween manager: keeps the running top-level tweens and steps them once per frame
// (engine LateFrame) by the scaled frame time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    internal static class TweenManager
    {
        static readonly List<Tween> active = new List<Tween>();
        static bool hooked;

        internal static void Add(Tween t)
        {
            if (!hooked)
            {
                hooked = true;
                EngineLoop.LateFrame += Update;
            }
            active.Add(t);
        }

        internal static void Remove(Tween t)
        {
            active.Remove(t);
        }

        // Tweens created during this pass start on the next frame.
        static void Update()
        {
            float dt = Time.deltaTime;
            foreach (Tween t in active.ToArray())
            {
                if (t.killed || t.parent != null)
                {
                    continue;
                }
                try
                {
                    t.Update(dt);
                }
                catch (Exception e)
                {
                    Debug.LogError("Tween stopped after an error: " + e);
                    t.Kill();
                }
            }
        }

        // The top-level tweens made on a target (the object the shortcut was called on).
        internal static List<Tween> OnTarget(object target)
        {
            List<Tween> found = new List<Tween>();
            foreach (Tween t in active)
            {
                if (!t.killed && t.parent == null && ReferenceEquals(t.target, target))
                {
                    found.Add(t);
                }
            }
            return found;
        }

        internal static bool IsAlive(UnityEngine.Object o)
        {
            return o != null;
        }

        internal static void Call(TweenCallback callback)
        {
            if (callback == null)
            {
                return;
            }
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }
    }
}
