// Stand-in for UnityEngine's AudioSource (clip, volume, loop; Play makes it play for the clip's
// length in real time, or until stopped when looping; nothing is heard, Play prints the clip and volume)
// and AudioListener.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        private bool _playing;
        private float _startedAt;

        public AudioClip clip { get; set; }

        public float volume { get; set; } = 1f;

        public bool loop { get; set; }

        public bool playOnAwake { get; set; } = true;

        public bool isPlaying
        {
            get
            {
                if (!_playing || clip == null || !isActiveAndEnabled)
                {
                    return false;
                }
                return loop || Time.unscaledTime - _startedAt < clip.length;
            }
        }

        // Starts the clip from the beginning (nothing happens without a clip).
        public void Play()
        {
            _playing = clip != null;
            _startedAt = Time.unscaledTime;
            if (_playing) System.Console.WriteLine("[Audio] play " + clip.name + " volume " + volume);
        }

        internal override void OnDeactivatedStandIn()
        {
            _playing = false;
        }
    }

    public class AudioListener : Behaviour
    {
    }
}
