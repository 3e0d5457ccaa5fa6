/*
 * Bridges the check-email view to the login flow. The view's next signal becomes a
 * CheckUserMailSignal carrying the entered email. Cancel, or Escape while the SDK view is shown,
 * becomes a CancelLoginSignal. Listeners are added on register and removed on remove, so a removed
 * view keeps no handlers.
 */
using strange.extensions.mediation.impl;
using Fentaza.Framework;
using UnityEngine;

namespace Fentaza.Framework {
	/// <summary>
	/// Mediator class for <see cref="TTCheckUserEmailView"/>
	/// </summary>
	public class TTCheckUserEmailMediator : Mediator
	{
        [Inject]
        public TTCheckUserEmailView view { get; set; }

		[Inject]
		public IFentazaSDKConfig fentazaSDKConfig { get; set; }

		[Inject]
		public CancelLoginSignal cancelLoginSignal { get; set; }

		[Inject]
		public CheckUserMailSignal checkUserMailSignal { get; set; }

        public override void OnRegister()
		{
			view.nextClick.AddListener (CheckUserMail);
			view.cancelClick.AddListener (CancelLogin);
		}

		public override void OnRemove()
		{
			view.nextClick.RemoveListener (CheckUserMail);
			view.cancelClick.RemoveListener (CancelLogin);
		}

        private void CheckUserMail(string email)
		{
			checkUserMailSignal.Dispatch (email);
		}

		/// <summary>
		/// Invokes cancelLoginSignal to close the UI
		/// </summary>
		private void CancelLogin()
		{
			cancelLoginSignal.Dispatch();
		}

		/// <summary>
		/// Polled each frame by Unity; Escape only cancels while the SDK config flags the view as
		/// shown.
		/// </summary>
		void Update() {
			if (fentazaSDKConfig.isViewShown)
			{
				if (Input.GetKeyDown(KeyCode.Escape)) {
					CancelLogin();
				}
			}
		}
	}
}
