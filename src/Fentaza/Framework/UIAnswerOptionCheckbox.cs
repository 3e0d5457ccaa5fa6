/*
 * A single tickable answer. It copies its toggle into isSelected and then raises
 * onValueChangedEvent, so listeners reading isSelected see the new value. The toggle listener
 * exists only while the option is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace Fentaza.Framework
{
	public class UIAnswerOptionCheckbox : MonoBehaviour {

		public Text label;
		public Toggle toggle;

		public bool isSelected;

		public string AnswerText{
			get{
				return label.text;
			}
		}

		public event Action onValueChangedEvent;

		void OnEnable()
		{
			toggle.onValueChanged.AddListener(OnToggleValueChanged);
		}
		void OnDisable()
		{
			toggle.onValueChanged.RemoveListener(OnToggleValueChanged);
		}

		public void SetLabel(string message)
		{
			label.text = message;
		}

		void OnToggleValueChanged(bool toggleValue)
		{
			this.isSelected = toggleValue;

			if(onValueChangedEvent != null)
				onValueChangedEvent();
		}
	}
}
