/*
 * Holds a list of timers driven by an external update call; timers come from getTimer and leave
 * through removeTimer, through clearAllTimer, or by reporting disposal during update, and Instance
 * gives one lazily created shared manager.
 */
using UnityEngine;
using System.Collections.Generic;

public class TimerManager
{
    private static TimerManager _instance;

    private List<Timer> timerList = new List<Timer>();

    public void clearAllTimer()
    {
        if (timerList != null || timerList.Count > 0)
        {
            for (int i = 0; i < timerList.Count; i++)
            {
                if (timerList[i] != null)
                {
                    timerList[i].stop();
                    timerList[i] = null;
                }
            }
        }
        timerList.Clear();
    }

    public Timer getTimer(int delay)
    {
        Timer timer = new Timer(delay, 0);
        timerList.Add(timer);
        return timer;
    }

    public Timer getTimer(float delay, float time)
    {
        // The count passed is time divided by delay, truncated: delay 0.5 and time 2 give 4, and
        // delay 0.3 and time 1 give 3.
        Timer timer = new Timer(delay, (int)(time / delay));
        timerList.Add(timer);
        return timer;
    }

    public void removeTimer(Timer timer)
    {
        if (timer != null)
        {
            if (timerList != null)
            {
                if (timerList.Contains(timer))
                {
                    timer.stop();
                    timerList.Remove(timer);
                }
            }
        }
    }

    /// <summary>
    /// Update the TimerManager.
    /// </summary>
    public void update()
    {
        for (int i = 0; i < timerList.Count; i++)
        {
            // Disposed timers are dropped before their update; stepping i back keeps the element
            // that shifts into slot i from being skipped.
            if (timerList[i].isDispose())
            {
                timerList.RemoveAt(i);
                i--;
                continue;
            }
            timerList[i].update();
        }
    }


    public static TimerManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new TimerManager();
            }
            return _instance;
        }
        // Setting null makes the next get build a fresh manager.
        set
        {
            _instance = value;
        }
    }
}
