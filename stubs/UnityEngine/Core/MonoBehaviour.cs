// Stand-in for UnityEngine's MonoBehaviour: the base of the game's scripts. The engine loop calls
// their message methods (Awake, Start, Update, ...) by reflection; coroutines run once per frame.
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        // Lifecycle state kept by the engine loop.
        internal bool awoken;
        internal bool enableSent;
        internal bool started;
        internal bool startQueued;

        public MonoBehaviour()
        {
        }

        // Runs the routine up to its first yield at once, then resumes it each frame as it asks.
        // On an inactive object the routine is not started and an error is logged (returns null).
        public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine);

        public void StopCoroutine(IEnumerator routine) => Coroutines.Stop(this, routine);

        public void StopAllCoroutines() => Coroutines.StopAll(this);
    }
}
