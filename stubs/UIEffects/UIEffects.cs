// Stand-in for Coffee.UIEffects (UIEffect, UIShiny, UIDissolve, EffectMode, EffectPlayer): nothing is
// drawn; the effects hold their mode and factor, and a played effect runs its factor from 0 to 1
// over effectPlayer.duration on the frame loop.
using System;
using UnityEngine;

namespace Coffee.UIEffects
{
    public enum EffectMode
    {
        None,
        Grayscale
    }

    public class UIEffect : MonoBehaviour
    {
        public EffectMode effectMode;
        public float effectFactor = 1;
    }

    [Serializable]
    public class EffectPlayer
    {
        public float duration = 1;
    }

    public abstract class PlayableUIEffect : MonoBehaviour
    {
        public float effectFactor;
        public EffectPlayer effectPlayer = new EffectPlayer();
        bool playing;
        float time;

        public void Play(bool reset = true)
        {
            if (reset)
                time = 0;
            playing = true;
        }

        public void Stop(bool reset = true)
        {
            playing = false;
            if (reset)
                time = 0;
        }

        void Update()
        {
            if (!playing)
                return;
            time += Time.deltaTime;
            effectFactor = effectPlayer.duration > 0 ? Mathf.Clamp01(time / effectPlayer.duration) : 1;
            playing = time < effectPlayer.duration;
        }
    }

    public class UIShiny : PlayableUIEffect
    {
    }

    public class UIDissolve : PlayableUIEffect
    {
    }
}
