/*
 * Opens the login modal in its CHECK_USER state by dispatching ShowLoginModalSignal, then
 * completes synchronously with no other effect.
 */
using UnityEngine;

using Fentaza.Framework;

using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using strange.extensions.command.impl;

namespace Fentaza.Framework
{
	public class ShowInsertEmailModalCommand : Command 
	{
		#region Injection

		[Inject] public ShowLoginModalSignal showLogin	{ get; set; }

		#endregion

		#region main thread

		public ShowInsertEmailModalCommand(){
		}

		public override void Execute()
		{
			showLogin.Dispatch(TTLoginModal.CHECK_USER);
		}

		#endregion
	}
}
