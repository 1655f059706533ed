// Stand-in for Unity's audio (UnityEngine): AudioClip and AudioSource keep what plays; nothing is heard.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; } = 1f;
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) { return new AudioClip { name = name, length = (float)lengthSamples / frequency }; }
    }

    public class AudioSource : Behaviour
    {
        float started = float.NegativeInfinity, playing;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        /// <summary>
        /// Here isPlaying follows Time.time and clip length, so time scale shifts it; Unity's audio
        /// ignores time scale.
        /// </summary>
        public bool isPlaying { get { return enabled && gameObject.activeInHierarchy && (loop && playing > 0 || Time.time < started + playing); } }
        public void Play() { if (clip == null) return; started = Time.time; playing = clip.length; }
        public override string Describe()
        {
            return "clip " + (clip != null ? clip.name : "none") + " volume " + volume.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + (isPlaying ? " playing" : "");
        }
    }
}
