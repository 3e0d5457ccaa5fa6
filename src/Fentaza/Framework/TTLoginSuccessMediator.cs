/*
 * Forwards the login-success view's buttons to LoginCompleteOKSignal. OK and cancel both dispatch
 * that same signal, so closing the view has the same effect as confirming it.
 */
using UnityEngine;

using Fentaza.Framework;

using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;

namespace Fentaza.Framework
{
	public class TTLoginSuccessMediator : Mediator 
	{
		[Inject] public TTLoginSuccessView view {get;set;}
		[Inject] public LoginCompleteOKSignal okSignal {get;set;}

		public TTLoginSuccessMediator(){
		}

		public override void OnRegister()
		{
			view.OnOKClick.AddListener (OnOKClicked);
			view.OnCancelClick.AddListener (OnCancelClicked);
		}

		public override void OnRemove()
		{
			view.OnOKClick.RemoveListener (OnOKClicked);
			view.OnCancelClick.RemoveListener (OnCancelClicked);
		}

		void OnOKClicked()
		{
			okSignal.Dispatch ();
		}

		/// <summary>
		/// Cancel is not told apart from OK here.
		/// </summary>
		void OnCancelClicked()
		{
			okSignal.Dispatch ();
		}
	}
}
