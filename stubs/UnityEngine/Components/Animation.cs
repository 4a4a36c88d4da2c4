// Stand-in for UnityEngine's Animator (one layer; Play records the state, whose normalizedTime grows
// by 1 per second of scaled time while the animator is enabled and active) and ParticleSystem (play,
// pause, stop and its time; nothing is emitted).
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal AnimatorStateInfo(float normalizedTime)
        {
            this.normalizedTime = normalizedTime;
        }

        public float normalizedTime { get; }
    }

    public class Animator : Behaviour
    {
        private string _state = string.Empty;
        private float _time;

        public int layerCount => 1;

        // Stand-in extra: the state last played ("" for the default state).
        public string stateName => _state;

        public void Play(string stateName)
        {
            _state = stateName ?? string.Empty;
            _time = 0f;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            if (layerIndex != 0)
            {
                Debug.LogError("Invalid Layer Index '" + layerIndex + "'");
                return new AnimatorStateInfo(0f);
            }
            return new AnimatorStateInfo(_time);
        }

        // An object made active again starts its state over.
        internal override void OnActivatedStandIn()
        {
            _time = 0f;
        }

        internal override void TickStandIn(float deltaTime)
        {
            if (enabled)
            {
                _time += deltaTime;
            }
        }
    }

    public class ParticleSystem : Component
    {
        private bool _playing;
        private bool _paused;

        public float time { get; set; }

        public bool isPlaying => _playing && !_paused;

        public void Play(bool withChildren)
        {
            foreach (ParticleSystem p in Targets(withChildren))
            {
                p._playing = true;
                p._paused = false;
            }
        }

        public void Pause(bool withChildren)
        {
            foreach (ParticleSystem p in Targets(withChildren))
            {
                if (p._playing)
                {
                    p._paused = true;
                }
            }
        }

        public void Stop(bool withChildren)
        {
            foreach (ParticleSystem p in Targets(withChildren))
            {
                p._playing = false;
                p._paused = false;
            }
        }

        private ParticleSystem[] Targets(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
        }

        // Particle systems play from the start when their object becomes active.
        internal override void OnActivatedStandIn()
        {
            time = 0f;
            _playing = true;
            _paused = false;
        }

        internal override void TickStandIn(float deltaTime)
        {
            if (_playing && !_paused)
            {
                time += deltaTime;
            }
        }
    }
}
