/*
 * Mediator for the avatar view; registration wires nothing, since the view raises no signals.
 */
using strange.extensions.mediation.impl;
using Fentaza.Framework;

namespace Fentaza.Framework
{
	public class TTMatchAvatarMediator : Mediator
	{
		[Inject]
		public TTMatchAvatarView view { get; set; }
		
		public override void OnRegister ()
		{
		}
	}
}
