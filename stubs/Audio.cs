// Stand-in for the engine's AudioSource, AudioClip and ParticleSystem (not the engine itself): no sound and
// no particles, only their timing: a clip plays for its length in real time unless looping, a particle
// system plays for its duration in game time.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public bool playOnAwake = true;
        [NonSerialized] private bool m_Playing;
        [NonSerialized] private float m_Left;

        public bool isPlaying { get { return m_Playing; } }

        /// <summary>Without a clip nothing plays.</summary>
        public void Play()
        {
            if (clip == null) return;
            m_Playing = true;
            m_Left = clip.length;
        }

        public void Stop() { m_Playing = false; }

        internal void Advance()
        {
            if (!m_Playing || loop) return;
            m_Left -= Time.unscaledDeltaTime;
            if (m_Left <= 0) m_Playing = false;
        }
    }

    public class ParticleSystem : Behaviour
    {
        /// <summary>Stand-in only: how long one Play lasts.</summary>
        public float duration = 1;
        [NonSerialized] private float m_Left;

        public bool isStopped { get { return m_Left <= 0; } }

        public void Play() { m_Left = duration; }

        internal void Advance() { m_Left -= Time.deltaTime; }
    }
}
