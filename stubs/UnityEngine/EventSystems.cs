// Stand-in for Unity's event system (UnityEngine.EventSystems, UnityEngine.Events): an EventTrigger
// keeps its entries, and the host's pointer events on an element invoke the entries of their type.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public enum EventTriggerType { PointerDown, PointerUp, Drag }

    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 delta;
    }

    public class EventTrigger : MonoBehaviour
    {
        public class TriggerEvent : UnityEngine.Events.UnityEvent<BaseEventData>
        {
        }

        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback;
        }

        public List<Entry> triggers;

        /// <summary>The host's side: a pointer event on this element.</summary>
        public void Raise(EventTriggerType type, BaseEventData data)
        {
            if (triggers == null) return;
            foreach (Entry e in triggers.ToArray())
                if (e.eventID == type) e.callback.Invoke(data);
        }
    }
}
