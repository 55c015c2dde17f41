using System;
using UnityEngine;

/// <summary>
/// A countdown that TimerManager updates: after start it ticks every delay seconds, passing the
/// seconds elapsed, and completes after repeatCount ticks (0: never completes). A stopped or
/// completed timer is disposed and leaves TimerManager's list.
/// </summary>
public class Timer
{
    private readonly float delay;
    private readonly int repeatCount;
    private float startTime;
    private int ticks;
    private bool running;
    private bool disposed;
    private Action<float> onTimer;
    private Action onComplete;

    public Timer(float delay, int repeatCount)
    {
        this.delay = delay;
        this.repeatCount = repeatCount;
    }

    public void addOnTimer(Action<float> handler)
    {
        onTimer += handler;
    }

    public void addOnComplete(Action handler)
    {
        onComplete += handler;
    }

    public void start()
    {
        startTime = Time.time;
        ticks = 0;
        running = true;
    }

    public void stop()
    {
        running = false;
        disposed = true;
    }

    public bool isDispose()
    {
        return disposed;
    }

    public void update()
    {
        if (!running || delay <= 0)
            return;
        int due = (int)((Time.time - startTime) / delay);
        while (running && ticks < due)
        {
            ticks++;
            if (onTimer != null)
                onTimer(ticks * delay);
            if (repeatCount > 0 && ticks >= repeatCount)
            {
                stop();
                if (onComplete != null)
                    onComplete();
            }
        }
    }
}
