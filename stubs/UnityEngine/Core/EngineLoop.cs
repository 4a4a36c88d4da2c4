// Stand-in for the engine's player loop, driven by the host: one call of Frame runs one frame of
// 1/30 s (pending Start, FixedUpdate, Update, built-in components, coroutines, LateFrame, OnGUI,
// then the destroy queue). Also sends the application messages (pause, quit) to the scripts.
using System;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal const float Step = 1f / 30f;

        // Raised once per frame after Update and coroutines (tweens, timers, dispatcher queue).
        public static event Action LateFrame;

        public static int FrameCount { get; private set; }

        public static void Frame()
        {
            FrameCount++;
            Time.BeginFrame(Step);
            Input.BeginFrame();
            Lifecycle.RunPendingStarts();
            Lifecycle.Broadcast("FixedUpdate");
            Lifecycle.Broadcast("Update");
            Lifecycle.Tick(Time.deltaTime);
            Coroutines.RunFrame();
            RaiseLateFrame();
            GUI.BeginPass();
            Lifecycle.Broadcast("OnGUI");
            GUI.EndPass();
            Lifecycle.ProcessDestroys();
        }

        // Runs as many frames as make s seconds of unscaled time.
        public static void RunSeconds(float s)
        {
            int frames = (int)Math.Ceiling(s / Step - 1e-3);
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        private static void RaiseLateFrame()
        {
            Action handlers = LateFrame;
            if (handlers == null)
            {
                return;
            }
            foreach (Delegate d in handlers.GetInvocationList())
            {
                try
                {
                    ((Action)d)();
                }
                catch (Exception e)
                {
                    Debug.LogExceptionStandIn(e);
                }
            }
        }

        // Stand-in extra: OnApplicationPause(paused) to every script on an active scene object.
        public static void SendApplicationPause(bool paused)
        {
            Lifecycle.BroadcastAll("OnApplicationPause", paused);
        }

        // Stand-in extra: OnApplicationQuit() to every script on an active scene object.
        public static void SendApplicationQuit()
        {
            Lifecycle.BroadcastAll("OnApplicationQuit");
        }
    }
}
