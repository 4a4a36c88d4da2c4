// Stand-in for UnityEngine.Events: UnityAction (a parameterless callback) and UnityEvent (a list of
// listeners called in the order they were added).
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            if (call != null)
            {
                _listeners.Add(call);
            }
        }

        // An exception in a listener stops the ones after it and reaches the caller.
        public void Invoke()
        {
            foreach (UnityAction call in _listeners.ToArray())
            {
                call();
            }
        }
    }
}
