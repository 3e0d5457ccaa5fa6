using strange.extensions.command.impl;
using UnityEngine;

namespace Fentaza.Framework
{
	public class WaitForUserLoginSuccessCommand : Command
	{
		public WaitForUserLoginSuccessCommand ()
		{
		}

		[Inject]
		public LoginSuccessSignal loginSuccessSignal { get; set; }

		[Inject]
		public IFentazaSDKConfig fentazaSDKconfig { get; set; }

		public override void Execute ()
		{

			// Stays alive until login succeeds or the login view closes, whichever comes first.
			this.Retain ();

			loginSuccessSignal.AddOnce(LoginSuccess);

			fentazaSDKconfig.onViewShowStateChangedEvent += OnViewStateChanged;
			
		}
		
		void OnViewStateChanged (bool isFentazaViewShown)
		{

			// Unsubscribes on the first state change, whether the view was shown or hidden.
			fentazaSDKconfig.onViewShowStateChangedEvent -= OnViewStateChanged;
			
			if(!isFentazaViewShown){
				Debug.Log("[Achievement] User Cancel Login");
				Fail();
				Release();
			}
			
		}
		private void LoginSuccess ()
		{

			Release();

		}

	}
}
