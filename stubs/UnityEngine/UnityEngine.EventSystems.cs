// A stand-in for Unity's event system (namespace UnityEngine.EventSystems): only what the game's scripts call;
// Host.PointerDown / PointerUp run the entries. Not Unity's code.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }

    public enum EventTriggerType
    {
        PointerDown,
        PointerUp
    }

    public class EventTrigger : MonoBehaviour
    {
        public List<Entry> triggers { get; } = new List<Entry>();

        public class TriggerEvent : UnityEvent<BaseEventData>
        {
        }

        public class Entry
        {
            public EventTriggerType eventID;
            /// <summary>
            /// Entry.callback starts null in this stub. Unity's Entry creates its own TriggerEvent.
            /// The game assigns one either way.
            /// </summary>
            public TriggerEvent callback;
        }
    }
}
