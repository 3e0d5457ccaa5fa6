// Stand-in for the Unity engine (UnityEngine.UI.Selectable, Button, Toggle, Slider, InputField): not the engine, just enough for the project's code to run.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour
	{
		public bool interactable { get; set; } = true;
	}

	/// <summary>A press is onClick.Invoke() (the host does it).</summary>
	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }

		private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick
		{
			get { return m_OnClick; }
			set { m_OnClick = value; }
		}
	}

	/// <summary>Setting isOn to a different value (by code or by a press) invokes onValueChanged with the new value.</summary>
	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool> { }

		public ToggleEvent onValueChanged = new ToggleEvent();

		private bool m_IsOn;

		public bool isOn
		{
			get { return m_IsOn; }
			set
			{
				if (m_IsOn == value)
					return;
				m_IsOn = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	/// <summary>value is kept between minValue and maxValue (0 and 1 at first).</summary>
	public class Slider : Selectable
	{
		private float m_MinValue = 0f;
		private float m_MaxValue = 1f;
		private float m_Value = 0f;

		public float minValue { get { return m_MinValue; } set { m_MinValue = value; this.value = m_Value; } }
		public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; this.value = m_Value; } }

		public float value
		{
			get { return m_Value; }
			set { m_Value = System.Math.Clamp(value, m_MinValue, System.Math.Max(m_MinValue, m_MaxValue)); }
		}
	}

	/// <summary>An editable text field as a state holder; null text is stored as empty, as Unity does.</summary>
	public class InputField : Selectable
	{
		private string m_Text = string.Empty;

		public string text
		{
			get { return m_Text; }
			set { m_Text = value ?? string.Empty; }
		}
	}
}
