/*
 * Opens the login modal in its LOGIN_FENTAZA state through ShowLoginModalSignal; it does nothing
 * else and completes synchronously.
 */
using UnityEngine;

using Fentaza.Framework;

using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using strange.extensions.command.impl;

namespace Fentaza.Framework
{
	public class ShowLoginFentazaModalCommand : Command 
	{
		#region Injection

		[Inject] public ShowLoginModalSignal showLogin	{ get; set; }

		#endregion

		#region main thread

		public ShowLoginFentazaModalCommand(){
		}

		public override void Execute()
		{
			showLogin.Dispatch(TTLoginModal.LOGIN_FENTAZA);
		}

		#endregion
	}
}
