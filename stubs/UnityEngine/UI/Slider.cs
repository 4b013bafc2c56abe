// Stands in for the Unity engine: UnityEngine.UI.Slider (a value between 0 and 1).
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }

        float m_Value;

        public SliderEvent onValueChanged = new SliderEvent();

        // The value is clamped to the slider's range; onValueChanged fires when it changes.
        public float value
        {
            get { return m_Value; }
            set
            {
                float v = Mathf.Clamp(value, 0f, 1f);
                if (v == m_Value) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }

        protected internal override string DumpState()
        {
            return "value=" + m_Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
