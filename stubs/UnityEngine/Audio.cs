// Stand-in for UnityEngine.AudioSource: plays nothing; it holds its clip and settings, and is playing from Play until Stop or Pause (no clip runs out by itself).
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_audioClip;
        [SerializeField] float m_Volume = 1f;
        [SerializeField] bool m_Loop, m_Mute;
        bool m_Playing, m_Paused;

        public AudioClip clip { get => m_audioClip; set => m_audioClip = value; }
        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
        public bool loop { get => m_Loop; set => m_Loop = value; }
        public bool mute { get => m_Mute; set => m_Mute = value; }
        public bool isPlaying => m_Playing && !m_Paused;

        public void Play()
        {
            if (m_audioClip == null) return;
            m_Playing = true;
            m_Paused = false;
        }
        public void Stop() { m_Playing = false; m_Paused = false; }
        public void Pause() => m_Paused = true;
        public void UnPause() => m_Paused = false;
        /// <summary>A one-shot sound has no state to keep: it is heard and gone.</summary>
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }
}
