/*
 * Tears down the navigation UI: hides the modal, lets the SDK config and the navigator hide the
 * view, then destroys every cached view, modal and pop-up.
 */
using UnityEngine;
using strange.extensions.command.impl;

namespace Fentaza.Framework
{
	public class DestroyViewsAndModalsCommand : Command {

		public DestroyViewsAndModalsCommand () { }

		[Inject]
		public ITTNavigationController nav { get; set; }

		[Inject]
		public IFentazaSDKConfig fentazaSDKConfig { get; set; }

		public override void Execute ()
		{
			Debug.Log ("[ Nav ] Destroy Views And Modals");

			nav.HideModal ();
			fentazaSDKConfig.HideView ();
			nav.HideView ();
			nav.DestroyViewsAndModals ();
		}
	}
}
