/*
 * Match modal with accept and deny buttons whose clicks are forwarded as onPlayClick and
 * onCancelClick for TTPlayMatchMediator. Listeners are attached and detached through the base
 * class's AddButtonListener and RemoveButtonListener overrides.
 */
using strange.extensions.signal.impl;
using Fentaza.Framework;
using UnityEngine;
using UnityEngine.UI;

namespace Fentaza.Framework
{
	public class TTPlayMatchView : TTMatchModalView
	{
		public Button AcceptButton;
		public Button DenyButton;

		public Signal onPlayClick = new Signal();
		public Signal onCancelClick = new Signal();

		protected override void AddButtonListener()
		{
			AcceptButton.onClick.AddListener(OnPlayClick);
			DenyButton.onClick.AddListener (OnCancelClick);
		}
		
		protected override void RemoveButtonListener()
		{
			AcceptButton.onClick.RemoveListener (OnPlayClick);
			DenyButton.onClick.RemoveListener(OnCancelClick);
		}
		
		private void OnPlayClick()
		{
			onPlayClick.Dispatch ();
		}
		
		private void OnCancelClick()
		{
			onCancelClick.Dispatch ();
		}
	}
}
