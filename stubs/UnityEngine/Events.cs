// Stand-in for the Unity engine: UnityEngine.Events (UnityAction, UnityEvent).
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public abstract class UnityEventBase
    {
        internal readonly List<UnityAction> listeners = new List<UnityAction>();

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public UnityEvent() { }

        public void AddListener(UnityAction call)
        {
            if (call != null) listeners.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            // Every registration of the same method on the same target goes, as in Unity.
            listeners.RemoveAll(l => l.Equals(call));
        }

        // Listeners run in the order they were added; a listener's exception reaches the caller.
        public void Invoke()
        {
            foreach (var l in listeners.ToArray()) l();
        }
    }
}
