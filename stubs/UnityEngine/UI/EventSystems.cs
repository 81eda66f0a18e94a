// Stand-in for Unity's UnityEngine.EventSystems: the pointer handler interfaces and their event data.
// Nothing raycasts here; a host hands an event to a GameObject with ExecuteEvents.Execute (see below).
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive()
        {
            return isActiveAndEnabled;
        }
    }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }
    }

    public class BaseEventData
    {
        /// <summary>
        /// The event system passed in is dropped in this stub, while Unity's BaseEventData keeps it
        /// and serves it back through its own members.
        /// </summary>
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        public Vector2 position { get; set; }

        public Vector2 delta { get; set; }

        public bool dragging { get; set; }
    }

    // Host side (not called by the scripts): delivers an event to the handlers on one GameObject, in
    // Unity's form, e.g. ExecuteEvents.Execute(button.gameObject, new PointerEventData(EventSystem.current),
    // ExecuteEvents.pointerClickHandler). Disabled components and inactive objects get nothing.
    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static EventFunction<IPointerDownHandler> pointerDownHandler
        {
            get { return (handler, eventData) => handler.OnPointerDown((PointerEventData)eventData); }
        }

        public static EventFunction<IPointerUpHandler> pointerUpHandler
        {
            get { return (handler, eventData) => handler.OnPointerUp((PointerEventData)eventData); }
        }

        public static EventFunction<IPointerClickHandler> pointerClickHandler
        {
            get { return (handler, eventData) => handler.OnPointerClick((PointerEventData)eventData); }
        }

        public static EventFunction<IBeginDragHandler> beginDragHandler
        {
            get { return (handler, eventData) => handler.OnBeginDrag((PointerEventData)eventData); }
        }

        public static EventFunction<IDragHandler> dragHandler
        {
            get { return (handler, eventData) => handler.OnDrag((PointerEventData)eventData); }
        }

        public static EventFunction<IEndDragHandler> endDragHandler
        {
            get { return (handler, eventData) => handler.OnEndDrag((PointerEventData)eventData); }
        }

        // Returns whether any component of target handled the event.
        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            if (target == null || !target.activeInHierarchy)
                return false;
            bool handled = false;
            foreach (Component component in target.GetComponents<Component>())
            {
                Behaviour behaviour = component as Behaviour;
                if (!(component is T) || (behaviour != null && !behaviour.enabled))
                    continue;
                // An exception from a handler goes straight out to the caller in this stub and
                // skips the remaining components; Unity's ExecuteEvents catches it, logs it and
                // goes on.
                functor((T)(object)component, eventData);
                handled = true;
            }
            return handled;
        }
    }
}
