// Replaces the UnityTimer plugin's Timer: callbacks after a duration of scaled time, optionally looped,
// with pause, resume and cancel; stepped once per frame (engine LateFrame).
using System;
using System.Collections.Generic;
using UnityEngine;

public class Timer
{
    static readonly List<Timer> timers = new List<Timer>();
    static bool hooked;

    readonly float duration;
    readonly Action onComplete;
    readonly Action<float> onUpdate;
    readonly bool isLooped;
    readonly int registeredFrame;
    float elapsed;
    bool isCompleted;

    public bool isCancelled { get; private set; }

    public bool isPaused { get; private set; }

    Timer(float duration, Action onComplete, Action<float> onUpdate, bool isLooped)
    {
        this.duration = duration;
        this.onComplete = onComplete;
        this.onUpdate = onUpdate;
        this.isLooped = isLooped;
        registeredFrame = EngineLoop.FrameCount;
    }

    // onUpdate gets the seconds elapsed since the timer (or its current loop) started. A timer starts
    // counting on the frame after the one it was registered in.
    public static Timer Register(float duration, Action onComplete, Action<float> onUpdate = null, bool isLooped = false)
    {
        if (!hooked)
        {
            hooked = true;
            EngineLoop.LateFrame += UpdateAll;
        }
        Timer timer = new Timer(duration, onComplete, onUpdate, isLooped);
        timers.Add(timer);
        return timer;
    }

    bool isDone
    {
        get { return isCompleted || isCancelled; }
    }

    public void Cancel()
    {
        if (!isDone)
        {
            isCancelled = true;
            isPaused = false;
        }
    }

    public void Pause()
    {
        if (!isDone)
        {
            isPaused = true;
        }
    }

    public void Resume()
    {
        if (!isDone)
        {
            isPaused = false;
        }
    }

    static void UpdateAll()
    {
        foreach (Timer timer in timers.ToArray())
        {
            timer.Update();
        }
        timers.RemoveAll(t => t.isDone);
    }

    void Update()
    {
        if (isDone || isPaused || registeredFrame == EngineLoop.FrameCount)
        {
            return;
        }
        elapsed += Time.deltaTime;
        Call(() => onUpdate?.Invoke(elapsed));
        if (isDone || elapsed < duration)
        {
            return;
        }
        if (isLooped)
        {
            elapsed = 0f;
        }
        else
        {
            isCompleted = true;
        }
        Call(onComplete);
    }

    static void Call(Action action)
    {
        if (action == null)
        {
            return;
        }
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
