// Stand-in for DOTween's Tween, Tweener and Sequence (DG.Tweening) and the delegate/enum/option types src/ names:
// a tween holds its clock, settings and callbacks; DOTween advances it on the engine's frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening.Plugins.Options
{
    // src/ only imports this namespace; DOTween.To here takes no options.
    public struct NoOptions { }
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType { Restart, Yoyo }

    // Held by SetEase; every tween runs linear.
    public enum Ease { Unset, Linear, InQuad, OutQuad, InOutQuad, OutCubic, InOutCubic, OutExpo, OutElastic, OutBack, InOutBack }

    public abstract class Tween
    {
        internal object target;
        internal float duration, delay, elapsed, insertAt;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal bool unscaled, active = true, playing = true, started, done;
        internal Sequence parent;
        internal TweenCallback onStart, onUpdate, onComplete;

        internal float FullDuration => loops < 0 ? float.PositiveInfinity : duration * loops;

        // Safe mode: a tween whose target UnityEngine.Object was destroyed stops.
        internal bool TargetDestroyed => target is UnityEngine.Object o && o == null;

        internal abstract void Startup();
        internal abstract void Render(float t, int loop);

        // One frame of a top-level tween: the delay first, then the tween's own time.
        internal void Advance(float dt)
        {
            if (delay > 0) { delay -= dt; if (delay > 0) return; dt = -delay; delay = 0; }
            Goto(elapsed + dt);
            if (done) DoKill(false);
        }

        // Puts the tween at time p (after its delay): captures the start values and fires OnStart the
        // first time, sets the value, fires OnUpdate, and OnComplete once the last loop ends.
        internal void Goto(float p)
        {
            if (!started)
            {
                started = true;
                Startup();
                Call(onStart);
                if (!active) return;
            }
            elapsed = p >= FullDuration - 1e-4f ? FullDuration : p;
            int loop = 0;
            float t = 1;
            if (duration > 0)
            {
                loop = (int)(elapsed / duration);
                t = elapsed / duration - loop;
                if (loops > 0 && loop >= loops) { loop = loops - 1; t = 1; }
            }
            else if (loops > 0) loop = loops - 1;
            if (loopType == LoopType.Yoyo && loop % 2 == 1) t = 1 - t;
            Render(t, loop);
            Call(onUpdate);
            if (!active || done || elapsed < FullDuration) return;
            done = true;
            Call(onComplete);
        }

        internal void DoKill(bool complete)
        {
            if (!active || parent != null) return;
            if (complete && !done && loops > 0) Goto(FullDuration);
            active = playing = false;
            if (this is Sequence s) foreach (Tween c in s.items) c.active = false;
            DOTween.tweens.Remove(this);
        }

        // As DOTween's safe mode: an error in a callback is logged and the tween goes on.
        internal static void Call(TweenCallback cb)
        {
            if (cb == null) return;
            try { cb(); }
            catch (Exception e) { Debug.LogWarning("DOTween: an error inside a tween callback was taken care of: " + e); }
        }
    }

    public class Tweener : Tween
    {
        internal Action startup;
        internal Action<float> apply;

        internal override void Startup() => startup?.Invoke();
        internal override void Render(float t, int loop) => apply(t);

        // A tween of one value from its start (read when the tween starts) to end.
        internal static Tweener Make<T>(object target, Core.DOGetter<T> get, Core.DOSetter<T> set, T end, float duration, Func<T, T, float, T> lerp)
        {
            T start = default;
            var tw = new Tweener { target = target, duration = duration };
            tw.startup = () => start = get();
            tw.apply = t => set(lerp(start, end, t));
            DOTween.Add(tw);
            return tw;
        }
    }

    public sealed class Sequence : Tween
    {
        internal readonly List<Tween> items = new List<Tween>();
        int lastLoop;

        internal Sequence Insert(float at, Tween t)
        {
            DOTween.tweens.Remove(t);
            t.parent = this;
            t.insertAt = at + t.delay;
            t.delay = 0;
            items.Add(t);
            duration = Math.Max(duration, t.insertAt + t.FullDuration);
            return this;
        }

        internal override void Startup() { }

        // Each nested tween reached by the sequence's time is put at its own time; one whose target
        // was destroyed (or whose setter fails) is dropped and the rest go on.
        internal override void Render(float t, int loop)
        {
            if (loop != lastLoop)
            {
                lastLoop = loop;
                foreach (Tween c in items) c.done = false;
            }
            float time = t * duration;
            foreach (Tween c in items.ToArray())
            {
                if (!active) return;
                float p = t >= 1 ? Math.Max(time - c.insertAt, c.FullDuration) : time - c.insertAt;
                if (p < 0 || (c.done && p >= c.FullDuration)) continue;
                bool failed = c.TargetDestroyed;
                if (!failed)
                {
                    try { c.Goto(p); }
                    catch (Exception e) { Debug.LogWarning("DOTween: nested tween dropped: " + e.Message); failed = true; }
                }
                if (failed) { c.active = false; items.Remove(c); }
            }
        }
    }
}
