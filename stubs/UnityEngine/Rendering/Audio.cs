// Stand-in for the engine's audio (AudioSource, AudioClip): a source plays its clip for the clip's length in unscaled time; no sound is made.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        AudioClip() { }

        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public float length => frequency > 0 ? (float)samples / frequency : 0f;

        // A silent clip of the given length; the stream flag changes nothing here.
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
            => new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
    }

    public sealed class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] float m_Volume = 1f;
        [SerializeField] bool m_Loop;
        [SerializeField] bool m_PlayOnAwake = true;
        bool playing;
        float startedAt;

        public AudioClip clip { get => m_Clip; set => m_Clip = value; }
        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
        public bool loop { get => m_Loop; set => m_Loop = value; }
        public bool playOnAwake { get => m_PlayOnAwake; set => m_PlayOnAwake = value; }

        // Seconds into the clip; a looping clip wraps around.
        public float time
        {
            get
            {
                if (!playing || m_Clip == null) return 0f;
                float t = Time.unscaledTime - startedAt;
                return m_Loop && m_Clip.length > 0f ? t % m_Clip.length : t;
            }
            set => startedAt = Time.unscaledTime - value;
        }

        public bool isPlaying => playing && m_Clip != null && isActiveAndEnabled && (m_Loop || Time.unscaledTime - startedAt < m_Clip.length);

        public void Play()
        {
            playing = true;
            startedAt = Time.unscaledTime;
        }

        public void Stop() => playing = false;
    }
}
