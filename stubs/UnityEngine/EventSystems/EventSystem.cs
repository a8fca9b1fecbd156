// Stand-in for Unity's UnityEngine.EventSystems: UIBehaviour, EventSystem, event data and handler interfaces.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
    }

    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> systems = new List<EventSystem>();

        // The first enabled one on an active object, as Unity.
        public static EventSystem current
        {
            get
            {
                systems.RemoveAll(s => s == null);
                return systems.Count > 0 ? systems[0] : null;
            }
        }

        void OnEnable() { systems.Add(this); }
        void OnDisable() { systems.Remove(this); }

        // Nothing is raycast here, so the pointer is never over UI.
        public bool IsPointerOverGameObject() { return false; }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }

    public class PointerEventData : BaseEventData
    {
        public GameObject pointerEnter;

        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public interface IEventSystemHandler { }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
