/*
 * Named countdowns driven by TimerDriver. AddTimer starts one; when its time has passed it runs the
 * OnCompleted callbacks, then either ends or, when looping, starts over. A paused timer keeps its
 * elapsed time and does not advance. DelTimer ends one at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Timer
{
    private static List<Timer> timers = new List<Timer>();

    private string name;
    public bool IsPause { get; set; }
    private float duration;
    private float elapsed;
    private bool loop;
    private bool unscaled;
    private Action onCompleted;

    /// <summary>
    /// unscaled counts real time, so the timer runs while the game is paused by timeScale.
    /// </summary>
    public static Timer AddTimer(float seconds, string name, bool loop = false, bool unscaled = false)
    {
        // Nothing else creates the driver, so the first timer does.
        TimerDriver driver = TimerDriver.Get;
        Timer timer = new Timer { name = name, duration = seconds, loop = loop, unscaled = unscaled };
        timers.Add(timer);
        return timer;
    }

    public Timer OnCompleted(Action callback)
    {
        onCompleted += callback;
        return this;
    }

    public static void DelTimer(Timer timer)
    {
        if (timer != null)
        {
            timers.Remove(timer);
        }
    }

    /// <summary>
    /// Once a frame. A timer added by a callback starts counting next frame; one deleted by a
    /// callback does not fire.
    /// </summary>
    public static void UpdateAllTimer()
    {
        Timer[] list = timers.ToArray();
        for (int i = 0; i < list.Length; i++)
        {
            Timer timer = list[i];
            if (timer.IsPause || !timers.Contains(timer))
            {
                continue;
            }
            timer.elapsed += timer.unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
            if (timer.elapsed < timer.duration)
            {
                continue;
            }
            if (timer.loop)
            {
                timer.elapsed -= timer.duration;
            }
            else
            {
                timers.Remove(timer);
            }
            if (timer.onCompleted != null)
            {
                timer.onCompleted();
            }
        }
    }
}
