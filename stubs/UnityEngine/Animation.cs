// Stand-in for Unity's Animator, Animation and AnimationCurve. Animator holds its parameters and its
// state: Play and CrossFade change the state, whose normalizedTime advances with (scaled) time and speed
// over a clip length of one second, as there are no clips here; a cross-fade is a transition for its
// duration. Animation holds the clip it plays. AnimationCurve evaluates its keys. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

    public struct AnimatorStateInfo
    {
        internal string name;
        public float length { get; internal set; }
        public float normalizedTime { get; internal set; }
        /// <summary>The state's name, or its full path on the base layer.</summary>
        public bool IsName(string name) => name == this.name || name == "Base Layer." + this.name;
    }

    public struct AnimatorTransitionInfo
    {
        public float normalizedTime { get; internal set; }
    }

    public class Animator : Behaviour
    {
        internal const float ClipLength = 1;
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        string state = "", next;
        float time, nextTime, fade, fadeDuration, speedValue = 1, last;

        public Animator() { last = Time.time; }

        public float speed { get => speedValue; set { Advance(); speedValue = value; } }

        public void Play(string stateName) { Advance(); state = stateName; time = 0; next = null; }

        /// <summary>The transition lasts normalizedTransitionDuration of the state's length.</summary>
        public void CrossFade(string stateName, float normalizedTransitionDuration)
        {
            Advance();
            if (normalizedTransitionDuration <= 0) { Play(stateName); return; }
            next = stateName; nextTime = 0; fade = 0; fadeDuration = normalizedTransitionDuration * ClipLength;
        }

        public bool IsInTransition(int layerIndex) { Advance(); return next != null; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            Advance();
            return new AnimatorStateInfo { name = state, length = ClipLength, normalizedTime = time };
        }

        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex)
        {
            Advance();
            return next == null ? default : new AnimatorStateInfo { name = next, length = ClipLength, normalizedTime = nextTime };
        }

        public AnimatorTransitionInfo GetAnimatorTransitionInfo(int layerIndex)
        {
            Advance();
            return new AnimatorTransitionInfo { normalizedTime = next == null ? 0 : fade / fadeDuration };
        }

        void Advance()
        {
            float now = Time.time, dt = (now - last) * speedValue;
            last = now;
            if (!isActiveAndEnabled || dt <= 0) return;
            time += dt / ClipLength;
            if (next == null) return;
            nextTime += dt / ClipLength;
            fade += dt;
            if (fade >= fadeDuration) { state = next; time = nextTime; next = null; }
        }

        public void SetBool(string name, bool value) => parameters[name] = value;
        /// <summary>
        /// A parameter that was never set quietly reads as false here. Unity also returns false,
        /// but logs a warning that the parameter does not exist.
        /// </summary>
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v is bool b && b;
        /// <summary>
        /// The trigger is never cleared, since no state machine reads parameters here. In Unity, a
        /// transition that fires on it resets it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = true;
        public void SetInteger(string name, int value) => parameters[name] = value;
    }

    public class Animation : Behaviour
    {
        string playing;
        public bool Play() => Play("");
        /// <summary>
        /// This always reports success, and IsPlaying stays true until another Play. Unity returns
        /// false when the clip is missing and stops reporting a clip as playing once it ends.
        /// </summary>
        public bool Play(string animation) { playing = animation; return true; }
        public bool IsPlaying(string name) => playing == name;
    }

    [Serializable]
    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value, float inTangent = 0, float outTangent = 0)
        {
            this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent;
        }
    }

    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float slope = timeEnd != timeStart ? (valueEnd - valueStart) / (timeEnd - timeStart) : 0;
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0, slope), new Keyframe(timeEnd, valueEnd, slope, 0));
        }

        /// <summary>Hermite between the keys around time; clamped to the first and last key outside them.</summary>
        public float Evaluate(float time)
        {
            if (keys == null || keys.Length == 0) return 0;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
            {
                Keyframe a = keys[i - 1], b = keys[i];
                if (time > b.time) continue;
                float dt = b.time - a.time;
                if (dt <= 0) return b.value;
                float t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
                return (2 * t3 - 3 * t2 + 1) * a.value + (t3 - 2 * t2 + t) * a.outTangent * dt
                     + (-2 * t3 + 3 * t2) * b.value + (t3 - t2) * b.inTangent * dt;
            }
            return keys[keys.Length - 1].value;
        }
    }
}
