/*
 * Finishes a login in three synchronous steps: it hides the modal, tells the SDK config that the
 * player is logged in, then dispatches the login-success signal.
 */
using UnityEngine;

using Fentaza.Framework;

using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using strange.extensions.command.impl;

namespace Fentaza.Framework
{
	public class LoginCompletedCommand : Command 
	{
		#region Injection

		[Inject] public IFentazaSDKConfig fentazaSDKconfig {get;set;}

		[Inject] public LoginSuccessSignal loginSuccess {get;set;}

		[Inject] public HideModalSignal hideModal {get;set;}

		[Inject] public ITTLocalization localization { get; set; }
		#endregion

		#region Main Thread

		public LoginCompletedCommand(){

		}


		public override void Execute()
		{
			if(Debug.isDebugBuild) Debug.Log("[Login] Login Completed");
			
			hideModal.Dispatch ();
			fentazaSDKconfig.Login ();
            // Dispatched last, after fentazaSDKconfig.Login has returned, so success listeners run
            // only once the SDK config has been told of the login.
            loginSuccess.Dispatch ();
		}

		#endregion
	}
}
