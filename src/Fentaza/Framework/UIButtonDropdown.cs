/*
 * A labelled button that, while enabled, raises onButtonClickEvent with its current label text, so
 * the label is also the value reported on click.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

namespace Fentaza.Framework
{
	public class UIButtonDropdown : MonoBehaviour {

		public Text label;
		public Button button;

		public event Action<string> onButtonClickEvent;

		public string Text
		{
			get{
				return label.text;
			}
			set{
				label.text = value;
			}
		}
		void OnEnable ()
		{
			button.onClick.AddListener(OnButtonClick);
		}
		void OnDisable ()
		{
			button.onClick.RemoveListener(OnButtonClick);
		}

		private void OnButtonClick()
		{
			if(onButtonClickEvent != null)
				onButtonClickEvent(label.text);
		}
	}
}
