/*
 * Alert pop-up component that shows a message and invokes onOK when its button is clicked; the
 * click listener exists only while the component is enabled.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Fentaza.Framework
{
	public class TTAlertView : MonoBehaviour {

		public System.Action onOK;

		public Button OKbutton;
		public Text messageText;

		void OnEnable()
		{
			OKbutton.onClick.AddListener (OnOKClicked);
		}

		void OnDisable()
		{
			OKbutton.onClick.RemoveListener (OnOKClicked);
		}

		public void SetMessage(string message = "Alert!")
		{
			messageText.text = message;
		}

		// Event
		private void OnOKClicked()
		{
			if (onOK != null)
				onOK ();
		}
	}
}
