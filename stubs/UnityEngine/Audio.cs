// Stand-in for UnityEngine audio (AudioSource, AudioClip, AudioListener): holds the values set, plays nothing.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public AudioClip() { }
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public float volume { get; set; } = 1f;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        /// <summary>
        /// Ignores its clip; Unity plays that clip once, alongside the source's own clip.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
    }

    public sealed class AudioListener : Behaviour
    {
        static float _volume = 1f;

        public static float volume { get { return _volume; } set { _volume = Mathf.Clamp01(value); } }
    }
}
