// Stand-in for Unity's UnityEngine.EventSystems.EventTrigger: entries of event type and callback.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Only clicks exist in this stub; Unity's EventTrigger also handles enter, exit, drag and
    /// other types.
    /// </summary>
    public enum EventTriggerType { PointerClick = 4 }

    public class EventTrigger : MonoBehaviour, IPointerClickHandler
    {
        public class TriggerEvent : UnityEvent<BaseEventData> { }

        public class Entry
        {
            public EventTriggerType eventID = EventTriggerType.PointerClick;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        void Execute(EventTriggerType id, BaseEventData eventData)
        {
            foreach (Entry entry in triggers.ToArray())
            {
                if (entry.eventID == id && entry.callback != null)
                {
                    entry.callback.Invoke(eventData);
                }
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData) { Execute(EventTriggerType.PointerClick, eventData); }
    }
}
