/*
 * Plays background music on one dedicated AudioSource and short sound effects on a pool of extra
 * AudioSources, all added to the same persistent GameObject. Clips are loaded by name once and
 * then served from a cache. A sound source moves from the unused list to the used list when it
 * starts, and back when a coroutine sees it stop or StopSound is called. Idle sources beyond the
 * pool limit are destroyed. Volume changes update live sources and are written back to
 * GameSettings.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using System;

public class AudioManager : MonoBehaviour
    {
        public static string Sound_Click = "btn_click";
        public static string Sound_Ok = "btn_ok";
        public static string Sound_Cancle = "btn_cancle";
        public static string Sound_Fail = "btn_fail";
        public static string Sound_Tab = "btn_tab";
        public static string Bgm_Main = "100_Music_Main";
        public static string Bgm_Combat = "200_Music_Combat";
        public static List<string> Bgm_Battle = new List<string>() { "Bgm_Battle_1", "Bgm_Battle_2" };
        public static List<string> Bgm_Stage = new List<string>() { "Bgm_Stage_1", "Bgm_Stage_2", "Bgm_Stage_3", "Bgm_Stage_4" };
        public static string Bgm_Victory = "Bgm_Victory";
        public static string Bgm_Defeat = "Bgm_Defeat";

        /// <summary>
        /// Set by the first instance to wake. Later copies destroy their own GameObject, so every
        /// caller should go through this reference.
        /// </summary>
        public static AudioManager Instance;

        private AudioSource musicAudioSource;
        private List<AudioSource> unusedSoundAudioSourceList;
        private List<AudioSource> usedSoundAudioSourceList;

        private Dictionary<string, AudioClip> audioClipDict;
        private float musicVolume = 1f;
        private float soundVolume = 1f;

        /// <summary>
        /// Upper limit on idle sound sources kept for reuse; the number of sources playing at once
        /// is not limited by it.
        /// </summary>
        private int poolCount = 15;

        void Awake()
        {
            // Keeps the first AudioManager and discards any duplicate, for example one in a scene
            // that is loaded again. The duplicate returns before Init, so its lists are never
            // created.
            if (Instance != null)
            {
                Destroy(this.gameObject);
                return;
            }

            Instance = this;
            DontDestroyOnLoad(this.gameObject);

            Init();
        }

        /// <summary>
        /// Must run before any play call, because the source lists and the clip cache are only
        /// created here. Both volumes start from the saved settings.
        /// </summary>
        private void Init()
        {
            musicAudioSource = this.gameObject.AddComponent<AudioSource>();

            unusedSoundAudioSourceList = new List<AudioSource>();
            usedSoundAudioSourceList = new List<AudioSource>();

            audioClipDict = new Dictionary<string, AudioClip>();

            musicVolume = GameSettings.SystemBGM;
            soundVolume = GameSettings.SystemSoundFx;
        }

        #region Music
        /// <summary>
        /// Plays the music.
        /// </summary>
        /// <param name="name">the name of the audioclip</param>
        /// <param name="loop">if true loop this clip</param>
        /// <param name="waitFadeout">Will wait for the current to fade out first</param>
        public void PlayMusic(string name, bool loop = true, bool waitFadeout = true, bool wateFadeIn = true)
        {
            // Fades the current music to zero over half a second, or at once. Only in that tween's
            // completion callback does it swap the clip, restart playback and tween the volume
            // toward musicVolume over 0.5 s or instantly.
            var delayTime = waitFadeout ? 0.5f : 0f;
            DOTween.To(() => musicAudioSource.volume,
                       value => { musicAudioSource.volume = value; },
                       0, delayTime).OnComplete(() =>
                       {
                           musicAudioSource.clip = GetAudioClip(name);
                           musicAudioSource.clip.LoadAudioData();
                           musicAudioSource.loop = loop;
                           musicAudioSource.volume = wateFadeIn ? 0f : musicVolume;
                           musicAudioSource.Play();

                           var time = (wateFadeIn ? 0.5f : 0f);
                           DOTween.To(() => musicAudioSource.volume,
                                      value => { musicAudioSource.volume = value; },
                                      musicVolume, time);
                       });
        }

        /// <summary>
        /// Stops the music.
        /// </summary>
        public void StopMusic()
        {
            // Stops at once without a fade and leaves the clip assigned.
            musicAudioSource.Stop();
        }

        #endregion

        #region Sound

        /// <summary>
        /// Resolves the name through the clip cache. A name that yields no clip makes the overload
        /// below return null, and nothing plays.
        /// </summary>
        public AudioSource PlaySound(string name, bool loop = false, Action action = null)
        {
            AudioClip clip = GetAudioClip(name);
            return PlaySound(clip, loop, action);
        }

        public AudioSource PlaySound(AudioClip clip, bool loop = false, Action action = null)
        {
            if (clip == null)
            {
                return null;
            }

            AudioSource audioSource = GetAudioSource();
            audioSource.clip = clip;
            audioSource.clip.LoadAudioData();
            audioSource.loop = loop;
            audioSource.volume = GameSettings.SystemSoundFx;
            audioSource.Play();
            // The coroutine returns the source to the pool once it stops. A looping sound never
            // stops by itself, so it stays in the used list and its callback waits until StopSound
            // is called.
            StartCoroutine(WaitPlayEnd(audioSource, action));

            // Returned so the caller can stop it with StopSound. Once it finishes it may be handed
            // to another sound, so stopping it after that point stops whatever is playing on it
            // then.
            return audioSource;
        }

        public void StopSound(AudioSource audioSource)
        {
            if (audioSource == null)
            {
                return;
            }

            // Only sources still in the used list are stopped, so passing one that already went
            // back to the pool does nothing. WaitPlayEnd then also sees the stop and calls
            // UsedToUnused again; the Contains checks make that second call a no-op, but the
            // callback still runs.
            for (int i = 0; i < usedSoundAudioSourceList.Count; i++)
            {
                if (usedSoundAudioSourceList[i] == audioSource)
                {
                    audioSource.Stop();
                    UsedToUnused(audioSource);
                }
            }
        }

        IEnumerator WaitPlayEnd(AudioSource audioSource, Action action)
        {
            // WaitUntil is checked once per frame, so the return to the pool and the callback
            // happen up to a frame after playback ends.
            yield return new WaitUntil(() => !audioSource.isPlaying);

            UsedToUnused(audioSource);

            if (action != null)
            {
                action();
            }
        }

        /// <summary>
        /// A name not yet cached is loaded from "Audio/Sound/" plus the name, so each clip is
        /// loaded at most once. If the load yields null, that null is cached too and later calls
        /// return it without retrying.
        /// </summary>
        private AudioClip GetAudioClip(string name)
        {
            if (!audioClipDict.ContainsKey(name))
            {
                AudioClip audioClip = Loader.Get<AudioClip>("Audio/Sound/" + name);
                audioClipDict.Add(name, audioClip);
            }
            return audioClipDict[name];
        }

        private AudioSource GetAudioSource()
        {
            // Reuses the oldest idle source first. Otherwise it adds a new AudioSource and routes
            // it through the unused list, so both paths leave the source in the used list.
            if (unusedSoundAudioSourceList.Count != 0)
            {
                return UnusedToUsed();
            }

            AudioSource audioSource = this.gameObject.AddComponent<AudioSource>();

            unusedSoundAudioSourceList.Add(audioSource);
            audioSource = UnusedToUsed();
            return audioSource;
        }

        private AudioSource UnusedToUsed()
        {
            // Precondition: the unused list is not empty. Both callers guarantee this.
            AudioSource audioSource = unusedSoundAudioSourceList[0];
            unusedSoundAudioSourceList.RemoveAt(0);
            usedSoundAudioSourceList.Add(audioSource);

            return audioSource;
        }

        private void UsedToUnused(AudioSource audioSource)
        {
            if (usedSoundAudioSourceList.Contains(audioSource))
            {
                usedSoundAudioSourceList.Remove(audioSource);
            }

            if (audioSource != null && !unusedSoundAudioSourceList.Contains(audioSource))
            {
                // Example: with 15 idle sources already pooled, a 16th source that finishes is
                // destroyed. If 20 sounds overlap, 20 components exist until they finish, and then
                // 5 are removed.
                if (unusedSoundAudioSourceList.Count >= poolCount)
                {
                    Destroy(audioSource);
                }
                else
                {
                    unusedSoundAudioSourceList.Add(audioSource);
                }
            }
        }
        #endregion

        /// <summary>
        /// Changes the music volume.
        /// </summary>
        /// <param name="volume">Volume.</param>
        public void ChangeMusicVolume(float volume = 1)
        {
            // Updates the value later PlayMusic calls fade toward, applies it to the current music
            // at once, and persists it to GameSettings.SystemBGM.
            musicVolume = volume;
            musicAudioSource.volume = volume;
            GameSettings.SystemBGM = (int)musicVolume;
        }

        /// <summary>
        /// Changes the sound volume.
        /// </summary>
        /// <param name="volume">Volume.</param>
        public void ChangeSoundVolume(float volume)
        {
            soundVolume = volume;

            // Both idle and playing sources are updated, so sounds already playing change volume
            // immediately.
            for (int i = 0; i < unusedSoundAudioSourceList.Count; i++)
            {
                unusedSoundAudioSourceList[i].volume = volume;
            }

            for (int i = 0; i < usedSoundAudioSourceList.Count; i++)
            {
                usedSoundAudioSourceList[i].volume = volume;
            }
            GameSettings.SystemSoundFx = (int)soundVolume;
        }

    }
