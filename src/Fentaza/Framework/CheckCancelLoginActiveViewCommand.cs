/*
 * Command that calls Fail when the navigation controller's active view is REWARD and otherwise
 * completes with no effect. In a StrangeIoC sequence, a failed command stops the commands bound
 * after it.
 */
using UnityEngine;

using Fentaza.Framework;

using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using strange.extensions.command.impl;

namespace Fentaza.Framework
{
	public class CheckCancelLoginActiveViewCommand : Command 
	{
		#region Injection
		[Inject] public ITTNavigationController nav	{get;set;}
		#endregion


		#region Main Thread

		public CheckCancelLoginActiveViewCommand(){

		}


		public override void Execute()
		{
			if (nav.ActiveView == TTViewType.REWARD) {
				Fail();
			}
		}

		#endregion
	}
}
