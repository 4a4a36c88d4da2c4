// Replaces the UnityMainThreadDispatcher plugin: actions queued from any thread run on the main loop
// on the next frame (engine LateFrame).
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Stamps each queued action with the frame count. The LateFrame handler runs, in order and under
/// no lock, those queued before the current frame, and logs any exception.
/// </summary>
public class UnityMainThreadDispatcher
{
    static readonly object sync = new object();
    static UnityMainThreadDispatcher instance;
    readonly List<KeyValuePair<int, Action>> queue = new List<KeyValuePair<int, Action>>();

    UnityMainThreadDispatcher()
    {
        EngineLoop.LateFrame += Run;
    }

    public static UnityMainThreadDispatcher Instance()
    {
        lock (sync)
        {
            if (instance == null)
            {
                instance = new UnityMainThreadDispatcher();
            }
            return instance;
        }
    }

    public void Enqueue(Action action)
    {
        lock (sync)
        {
            queue.Add(new KeyValuePair<int, Action>(EngineLoop.FrameCount, action));
        }
    }

    // Runs, in order, what was queued before this frame.
    void Run()
    {
        List<Action> due = new List<Action>();
        lock (sync)
        {
            int frame = EngineLoop.FrameCount;
            int n = 0;
            while (n < queue.Count && queue[n].Key != frame)
            {
                due.Add(queue[n].Value);
                n++;
            }
            queue.RemoveRange(0, n);
        }
        foreach (Action action in due)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }
    }
}
