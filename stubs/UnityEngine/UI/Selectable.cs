// Stand-in for Unity's UI controls (Selectable, Button, Toggle, InputField, ScrollRect, LayoutElement): values and events, no input of their own.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;

        public virtual bool IsInteractable()
        {
            // Only the flag counts here, unlike Unity, where a blocking parent CanvasGroup also
            // makes it non-interactable.
            return interactable;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [System.Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // Any pointer button clicks here; Unity's Button ignores all but the left one.
            if (!IsActive() || !IsInteractable())
                return;
            onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [System.Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        private bool m_IsOn = true;

        public ToggleEvent onValueChanged = new ToggleEvent();

        // Setting a new value fires onValueChanged, as a click does.
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value)
                    return;
                m_IsOn = value;
                onValueChanged.Invoke(m_IsOn);
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (!IsActive() || !IsInteractable())
                return;
            isOn = !isOn;
        }
    }

    public class InputField : Selectable
    {
        public string text { get; set; } = string.Empty;
    }

    public class ScrollRect : UIBehaviour
    {
    }

    public class LayoutElement : UIBehaviour
    {
        public virtual float minWidth { get; set; } = -1f;
    }
}
