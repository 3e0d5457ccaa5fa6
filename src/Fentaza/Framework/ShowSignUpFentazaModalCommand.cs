/*
 * Opens the login modal in its SIGNUP_FENTAZA state by dispatching ShowLoginModalSignal, then
 * completes synchronously with no other effect.
 */
using UnityEngine;

using Fentaza.Framework;

using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using strange.extensions.command.impl;

namespace Fentaza.Framework
{
	public class ShowSignUpFentazaModalCommand : Command 
	{
		#region Injection

		[Inject] public ShowLoginModalSignal showLogin	{ get; set; }

		#endregion

		#region main thread

		public ShowSignUpFentazaModalCommand(){
		}

		public override void Execute()
		{
			showLogin.Dispatch(TTLoginModal.SIGNUP_FENTAZA);
		}

		#endregion
	}
}
