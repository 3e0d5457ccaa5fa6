/*
 * Match modal with a single OK button whose click is forwarded as onOKClick for the mediator,
 * hooked and unhooked through the base class listener overrides.
 */
using strange.extensions.signal.impl;
using Fentaza.Framework;
using UnityEngine;
using UnityEngine.UI;

namespace Fentaza.Framework
{
	public class TTMatchSentView : TTMatchModalView
	{
		public Button buttonOK;
		public Signal onOKClick = new Signal();

		protected override void AddButtonListener()
		{
			buttonOK.onClick.AddListener (OnOKClick);
		}
		
		protected override void RemoveButtonListener()
		{
			buttonOK.onClick.RemoveListener (OnOKClick);
		}
		
		private void OnOKClick()
		{
			onOKClick.Dispatch ();
		}
	}
}
