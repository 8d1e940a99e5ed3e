// Stand-in for Unity's AudioSource, AudioClip and AudioListener: they hold their values and play nothing;
// a playing source reports isPlaying for its clip's length (on the frame clock), or until stopped if it loops.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip() { }
        /// <summary>Seconds; a blank placeholder clip has none.</summary>
        public float length { get; set; }
        public bool LoadAudioData() => true;
    }

    public class AudioSource : Behaviour
    {
        bool playing;
        float startedAt;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool loop { get; set; }

        public bool isPlaying => playing && clip != null && (loop || Time.unscaledTime - startedAt < clip.length);

        public void Play() { playing = true; startedAt = Time.unscaledTime; }
        public void Stop() { playing = false; }
    }

    public class AudioListener : Behaviour
    {
        /// <summary>The master volume.</summary>
        public static float volume { get; set; } = 1;
    }
}
