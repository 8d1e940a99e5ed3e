/*
 * A reusable one-shot countdown. Excute arms it with a duration and a callback. Each OnUpdate call
 * adds the frame's scaled or unscaled time until the total reaches the duration, then runs the
 * callback once, disarms the timer and resets _index to -1. TimerManager keeps these timers in
 * Alive and Pool and assigns their indexes.
 */
namespace Valnotia.Timer
{
    using System;
    using UnityEngine;

    public class Timer
    {
        public float _time;
        public float _timing;
        private Action _callback;
        public bool _using;
        private bool unscaleTime;
        /// <summary>
        /// A value of -1 marks a timer that is idle or has already fired.
        /// </summary>
        public long _index = -1L;

        public long Index
        {
            get
            {
                return _index;
            }
            set
            {
                _index = value;
            }
        }

        public Action Callback
        {
            get
            {
                return _callback;
            }
            set
            {
                _callback = value;
            }
        }

        public bool Using
        {
            get
            {
                return _using;
            }
            set
            {
                _using = value;
            }
        }

        public void Excute(float time, Action callback, bool unscaleTime = false)
        {
            _time = time;
            this.Callback = callback;
            this.unscaleTime = unscaleTime;
            _timing = 0f;
            this.Using = true;
            // A duration of exactly 0 runs the callback synchronously inside Excute, so the timer
            // has finished before the caller regains control.
            if (_time == 0f)
            {
                if (this.Callback != null)
                {
                    this.Callback();
                }
                this.Using = false;
                _index = -1L;
            }
        }

        public void OnInit()
        {
        }

        /// <summary>
        /// The deltaTime argument is ignored. Elapsed time comes from Time.deltaTime or
        /// Time.unscaledDeltaTime, chosen by the flag passed to Excute.
        /// </summary>
        public void OnUpdate(float deltaTime)
        {
            if (!this.Using)
                return;
            if (unscaleTime)
            {
                this._timing += Time.unscaledDeltaTime;
            }
            else
            {
                this._timing += Time.deltaTime;
            }
            try
            {
                if (_timing >= _time)
                {

                    if (this.Callback != null)
                    {
                        // A callback that throws is logged and the timer is still disarmed, so it
                        // never fires again.
                        try
                        {
                            Callback();
                        }
                        catch (Exception e)
                        {
                            Debug.LogError("error : " + e.ToString());
                        }
                    }
                    this.Using = false;
                    _index = -1L;
                }
            }
            catch(Exception e)
            {
                Debug.LogError(e.ToString());

                _index = -1L;
                Using = false;
            }
          

        }

        public void OnLateUpdate(float deltaTime)
        {
        }

        public void OnShutdown()
        {
        }
    }
}
