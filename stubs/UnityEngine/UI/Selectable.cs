// Stand-in for Unity's UnityEngine.UI controls: Selectable, Button, Toggle, InputField, Dropdown, Slider (data and events).
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public bool interactable = true;

        // Active, enabled and interactable, as Unity's IsActive() && IsInteractable().
        protected bool CanUse()
        {
            return isActiveAndEnabled && interactable;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // Any pointer button triggers this click and Toggle's here; Unity's Button and Toggle
            // respond only to the left button.
            if (CanUse())
            {
                onClick.Invoke();
            }
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }

        public ToggleEvent onValueChanged = new ToggleEvent();
        bool m_IsOn;

        // Fires onValueChanged only when the value changes.
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (CanUse())
            {
                isOn = !isOn;
            }
        }
    }

    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }

        public OnChangeEvent onValueChanged = new OnChangeEvent();
        string m_Text = "";

        public string text
        {
            get { return m_Text; }
            set
            {
                value = value ?? "";
                if (m_Text == value) return;
                m_Text = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;

            public OptionData(string text) { this.text = text; }
        }

        public class DropdownEvent : UnityEvent<int> { }

        public List<OptionData> options = new List<OptionData>();
        public DropdownEvent onValueChanged = new DropdownEvent();
        int m_Value;

        // Clamped to the options; fires onValueChanged only on a change.
        public int value
        {
            get { return m_Value; }
            set
            {
                if (value == m_Value || options.Count == 0) return;
                m_Value = Mathf.Clamp(value, 0, options.Count - 1);
                onValueChanged.Invoke(m_Value);
            }
        }

        public void AddOptions(List<string> texts)
        {
            foreach (string t in texts) options.Add(new OptionData(t));
        }
    }

    /// <summary>
    /// Empty here: no value, range or onValueChanged event, unlike Unity's Slider.
    /// </summary>
    public class Slider : Selectable
    {
    }
}
