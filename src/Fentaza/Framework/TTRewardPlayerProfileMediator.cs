/*
 * Renders the injected player profile into its view on first registration and again on each later
 * enable, and handles no user input.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

namespace Fentaza.Framework
{
	public class TTRewardPlayerProfileMediator : Mediator
	{
		[Inject]
		public TTRewardPlayerProfileView view { get; set; }
		[Inject]
		public ITTPlayerProfile playerProfile { get; set; }
		
		private bool isBindingDone = false;

		public override void OnRegister()
		{			
			if(!isBindingDone)
			{
				Debug.Log("register");
				RenderView();
				isBindingDone = true;
			}
		}


		private void OnEnable()
		{
			if(isBindingDone)
				RenderView();
		}
		private void RenderView()
		{
			view.Render(playerProfile);	
		}
	}

}
