// Stand-in for Unity UI (Selectable, Button, Toggle, ToggleGroup, Slider), written for this project.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        [SerializeField] bool m_Interactable = true;
        public bool interactable { get => m_Interactable; set => m_Interactable = value; }
        /// <summary>
        /// Reads only its own flag; Unity also needs every CanvasGroup above it to allow
        /// interaction.
        /// </summary>
        public virtual bool IsInteractable() => m_Interactable;
    }

    public class Button : Selectable
    {
        [System.Serializable] public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }

        // A click from the host: onClick runs only when the button is active, enabled and interactable.
        public bool Press()
        {
            if (!IsActive() || !IsInteractable()) return false;
            m_OnClick.Invoke();
            return true;
        }
    }

    public class Toggle : Selectable
    {
        [System.Serializable] public class ToggleEvent : UnityEvent<bool> { }

        [SerializeField] bool m_IsOn;
        [SerializeField] ToggleGroup m_Group;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn { get => m_IsOn; set => Set(value, true); }
        public ToggleGroup group { get => m_Group; set => m_Group = value; }

        void Set(bool value, bool notify)
        {
            if (m_IsOn == value) return;
            m_IsOn = value;
            // In a group the one on stays on, and switching one on switches the others off first.
            if (m_Group != null && (m_IsOn || !m_Group.AnyTogglesOn()))
            {
                // Unity skips this branch when the toggle or group is inactive, and a group with
                // allowSwitchOff may leave all off; neither applies here.
                m_IsOn = true;
                m_Group.NotifyToggleOn(this);
            }
            if (notify) onValueChanged.Invoke(m_IsOn);
        }
    }

    // The toggles below it that name it as their group: at most one of them is on.
    public class ToggleGroup : UIBehaviour
    {
        internal void NotifyToggleOn(Toggle on)
        {
            // Unity tracks the toggles registered with the group wherever they sit; here only
            // children are found.
            foreach (Toggle t in GetComponentsInChildren<Toggle>())
                if (t != on && t.group == this) t.isOn = false;
        }

        internal bool AnyTogglesOn() => System.Array.Exists(GetComponentsInChildren<Toggle>(), t => t.group == this && t.isOn);
    }

    public class Slider : Selectable
    {
        [System.Serializable] public class SliderEvent : UnityEvent<float> { }

        [SerializeField] float m_MinValue;
        [SerializeField] float m_MaxValue = 1f;
        [SerializeField] bool m_WholeNumbers;
        [SerializeField] float m_Value;
        [SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();

        public float minValue { get => m_MinValue; set { if (m_MinValue == value) return; m_MinValue = value; Set(m_Value, true); } }
        public float maxValue { get => m_MaxValue; set { if (m_MaxValue == value) return; m_MaxValue = value; Set(m_Value, true); } }
        public bool wholeNumbers { get => m_WholeNumbers; set { if (m_WholeNumbers == value) return; m_WholeNumbers = value; Set(m_Value, true); } }
        public float value { get => m_WholeNumbers ? Mathf.Round(m_Value) : m_Value; set => Set(value, true); }
        public SliderEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }

        void Set(float input, bool notify)
        {
            float v = Mathf.Clamp(input, m_MinValue, m_MaxValue);
            if (m_WholeNumbers) v = Mathf.Round(v);
            if (m_Value == v) return;
            m_Value = v;
            if (notify) m_OnValueChanged.Invoke(v);
        }
    }
}
