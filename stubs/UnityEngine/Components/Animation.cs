// Stand-in for UnityEngine's Animator (one layer; Play starts a state, whose normalizedTime grows
// by 1 per second of scaled time while the animator is enabled and active) and ParticleSystem (play,
// pause and stop are accepted, its time is data; nothing is emitted).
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
        private float _time;

        public int layerCount => 1;

        public void Play(string stateName)
        {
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
        public float time { get; set; }

        public void Play(bool withChildren)
        {
        }

        public void Pause(bool withChildren)
        {
        }

        public void Stop(bool withChildren)
        {
        }
    }
}
