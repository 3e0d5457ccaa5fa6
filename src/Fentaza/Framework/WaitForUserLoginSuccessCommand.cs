/*
 * Holds a command sequence open until the user logs in. Execute retains the command and listens
 * both for LoginSuccessSignal and for view show-state changes. A login success removes both
 * listeners and releases the command, so the sequence continues. A view being hidden without a
 * login removes both listeners, fails and releases. Each path unsubscribes both so that later
 * events cannot end the command a second time.
 */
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

			this.Retain ();

			loginSuccessSignal.AddListener(LoginSuccess);

			fentazaSDKconfig.onViewShowStateChangedEvent += OnViewStateChanged;
			
		}
		
		void OnViewStateChanged (bool isFentazaViewShown)
		{

			// A view or modal shown meanwhile (the login modal) keeps it waiting; the hide without a login ends it.
			if(!isFentazaViewShown){
				fentazaSDKconfig.onViewShowStateChangedEvent -= OnViewStateChanged;
				loginSuccessSignal.RemoveListener(LoginSuccess);
				Debug.Log("[Achievement] User Cancel Login");
				Fail();
				Release();
			}
			
		}
		private void LoginSuccess ()
		{

			fentazaSDKconfig.onViewShowStateChangedEvent -= OnViewStateChanged;
			loginSuccessSignal.RemoveListener(LoginSuccess);
			// Releasing without Fail lets the next command in the sequence run.
			Release();

		}

	}
}
