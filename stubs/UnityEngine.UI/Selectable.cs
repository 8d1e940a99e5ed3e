// Stand-in for Unity's UnityEngine.UI.Selectable and its controls (Button, Toggle, Slider, Scrollbar, Dropdown, InputField): hold their values, fire their events, and react to pointer clicks when active and interactable.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Selectable : MonoBehaviour
    {
        [SerializeField] private bool m_Interactable = true;
        public Graphic targetGraphic;

        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
        public Image image { get { return targetGraphic as Image; } }

        // Interactable itself and not switched off by a CanvasGroup above it.
        public virtual bool IsInteractable()
        {
            if (!m_Interactable) return false;
            // Every enabled group above counts. Unity stops climbing at a group that ignores
            // parent groups, a setting this CanvasGroup lacks.
            foreach (var group in GetComponentsInParent<CanvasGroup>())
                if (group.enabled && !group.interactable) return false;
            return true;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public UnityEvent onClick = new UnityEvent();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !isActiveAndEnabled || !IsInteractable()) return;
            onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        [SerializeField] private bool m_IsOn;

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
            if (eventData.button != PointerEventData.InputButton.Left || !isActiveAndEnabled || !IsInteractable()) return;
            isOn = !isOn;
        }
    }

    public class Slider : Selectable
    {
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        public float minValue;
        public float maxValue = 1f;
        [SerializeField] private float m_Value;

        // Clamped to [minValue, maxValue]; listeners hear only real changes.
        public virtual float value
        {
            get { return m_Value; }
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (m_Value == v) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class Scrollbar : Selectable
    {
        [SerializeField] private float m_Size = 0.2f;
        [SerializeField] private float m_Value;
        public float size { get { return m_Size; } set { m_Size = Mathf.Clamp01(value); } }
        /// <summary>
        /// Setting the value fires no event here, while Unity's Scrollbar calls its onValueChanged.
        /// </summary>
        public float value { get { return m_Value; } set { m_Value = Mathf.Clamp01(value); } }
    }

    public class Dropdown : Selectable
    {
        public UnityEvent<int> onValueChanged = new UnityEvent<int>();
        [SerializeField] private int m_Value;

        public int value
        {
            get { return m_Value; }
            set
            {
                // Unity's Dropdown clamps the value to the range of its options. This one keeps
                // any int.
                if (m_Value == value) return;
                m_Value = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    // The game only keeps a reference to its input field.
    public class InputField : Selectable { }
}
