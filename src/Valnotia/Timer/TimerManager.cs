/*
 * Hands out pooled Timers, tracking running ones in Alive and reusable ones in Pool, and
 * identifies each by an id from ID_ADD. Excute and ExcuteUnscaleTime wrap the caller's callback so
 * the timer recycles itself into Pool after firing, and Stop recycles a timer early. OnUpdate must
 * be called every frame for any timer to advance. Instance creates one shared manager on first
 * access.
 */
namespace Valnotia.Timer
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class TimerManager
    {
        public List<Timer> Alive = new List<Timer>();
        public List<Timer> Pool = new List<Timer>();
        private long idAdd;
        private static TimerManager instance;

        /// <summary>
        /// Ids run from 1 to 100001 and then wrap. When idAdd is 100000 the result is 100001, and
        /// the next call resets to 0 and returns 1.
        /// </summary>
        private long ID_ADD
        {
            get
            {
                if (idAdd > 100000)
                    idAdd = 0;

                return ++idAdd;
            }
        }

        public Timer Provide()
        {
            Timer timer = null;
            if (this.Pool.Count > 0)
            {
                timer = this.Pool[0];
                this.Pool.RemoveAt(0);
            }
            else
            {
                timer = new Timer();
            }
            timer.Index = this.ID_ADD;
            if (!this.Alive.Contains(timer))
            {
                this.Alive.Add(timer);
            }
            else
            {
                Debug.LogError("TimerManager代码错误！！！！！22222222");
            }
            // This only logs a warning, so more than 300 running timers are still allowed.
            if (Alive.Count > 300)
            {
                Debug.LogError("警报！！！Timer已经超过300");
            }
            return timer;
        }

        public void Recycle(long index)
        {
            Timer item = null;
            for (int i = 0; i < this.Alive.Count; i++)
            {
                if (this.Alive[i].Index == index)
                {
                    item = this.Alive[i];
                    break;
                }
            }
            // When no timer has the index, item is null and Remove changes nothing.
            this.Alive.Remove(item);
            if ((item != null) && !this.Pool.Contains(item))
            {
                this.Pool.Add(item);
            }
        }

        public void OnInit()
        {
            this.Alive.Clear();
            this.Pool.Clear();
        }

        public long Excute(float time, Action callback, string mark = "")
        {
            Timer timer = this.Provide();
            timer.Using = true;
            // The wrapper recycles before Timer resets _index to -1, so Recycle can still find the
            // timer by its index.
            timer.Excute(time, delegate
            {
                try
                {
                    if (callback != null)
                    {
                        callback();
                    }
                }
                finally
                {
                    timer.Using = true;
                    this.Recycle(timer.Index);
                }
            });
            // Index is read after Timer.Excute returns, so for a time of 0 the timer has already
            // fired and -1 is returned.
            return timer.Index;
        }

        public long ExcuteUnscaleTime(float time, Action callback, string mark = "")
        {
            Timer timer = this.Provide();
            timer.Using = true;
            timer.Excute(time, delegate
            {
                try
                {
                    if (callback != null)
                    {
                        callback();
                    }
                }
                finally
                {
                    this.Recycle(timer.Index);
                }
            }, true);
            return timer.Index;
        }

        public void Stop(long key)
        {

            Timer item = null;
            for (int i = 0; i < this.Alive.Count; i++)
            {
                if (this.Alive[i].Index == key)
                {
                    item = this.Alive[i];
                    break;
                }
            }
            if (item != null)
            {
                this.Recycle(item.Index);
            }
        }

        public void OnShutdown()
        {
            this.Alive.Clear();
            this.Pool.Clear();
        }

        public void OnUpdate(float deltaTime)
        {
            try
            {

                // A callback that recycles its timer removes it from Alive during this loop, so the
                // loop walks a copy and skips timers that are no longer in Alive.
                Timer[] timers = Alive.ToArray();
                for (int i = 0; i < timers.Length; i++)
                {
                    if (Alive.Contains(timers[i]))
                    {
                        timers[i].OnUpdate(deltaTime);
                    }
                }
            }
            catch(Exception e)
            {
                Debug.LogError(e.ToString());
            }

        }

        /// <summary>
        /// Unlike OnShutdown, this also resets the id counter, so ids start again at 1.
        /// </summary>
        public void ResetAll()
        {
            this.Alive.Clear();
            this.Pool.Clear();
            idAdd = 0;
        }

        public static TimerManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new TimerManager();
                }
                return instance;
            }
        }
    }
}
