// Stand-in for Unity's ParticleSystem and ParticleSystemRenderer: they hold their values and draw nothing.
// As in Unity a system plays from when it is made, for its duration (5 s), or for ever when it loops.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        bool playing = true;
        float startedAt = Time.time;
        float duration = 5;
        float startSizeMultiplier = 1;

        /// <summary>A view onto the system's main settings, as Unity's: writes through the copy reach the system.</summary>
        public struct MainModule
        {
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) { this.ps = ps; }
            public float startSizeMultiplier { get => ps.startSizeMultiplier; set => ps.startSizeMultiplier = value; }
        }

        public MainModule main => new MainModule(this);
        public bool loop { get; set; } = true;

        public void Play() { playing = true; startedAt = Time.time; }

        /// <summary>Still playing, and with withChildren the same for the systems below it.</summary>
        public bool IsAlive(bool withChildren = true)
        {
            if (playing && (loop || Time.time - startedAt < duration)) return true;
            if (!withChildren) return false;
            foreach (var ps in GetComponentsInChildren<ParticleSystem>(true))
                if (ps != this && ps.IsAlive(false)) return true;
            return false;
        }
    }

    public class ParticleSystemRenderer : Renderer { }
}
