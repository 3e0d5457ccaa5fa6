/*
 * Hides the loading indicator and then opens the login modal in its LOGIN_SUCCESS state. The two
 * dispatches run in that order, and the command completes synchronously.
 */
using UnityEngine;

using Fentaza.Framework;

using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using strange.extensions.command.impl;

namespace Fentaza.Framework
{
	public class ShowLoginSuccessModalCommand : Command 
	{
		#region Injection

		[Inject] public ShowLoginModalSignal showLogin	{ get; set; }
		[Inject] public HideLoadingSignal hideLoading	{ get; set; }
		#endregion

		#region main thread

		public ShowLoginSuccessModalCommand(){
		}

		public override void Execute()
		{
			hideLoading.Dispatch ();
			showLogin.Dispatch(TTLoginModal.LOGIN_SUCCESS);
		}

		#endregion
	}
}
