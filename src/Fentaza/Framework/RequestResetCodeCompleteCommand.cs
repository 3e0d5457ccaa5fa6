/*
 * Reports that a reset code was sent: hides the loading indicator and shows a localized success
 * alert. The command stays retained until the player presses OK, and OnOKalert then releases it.
 */
using System.Text;

using UnityEngine;
using UnityEngine.UI;

using strange.extensions.command.impl;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using Fentaza.Framework;
using LitJson;

namespace Fentaza.Framework
{
	public class RequestResetCodeCompleteCommand : Command 
	{
		#region Injection
		[Inject] public HideLoadingSignal           hideLoading         { get; set; }
		[Inject] public ShowAlertSignal             showAlert           { get; set; }
		[Inject] public ITTLocalization			    localization		{ get; set; }
		#endregion
		public RequestResetCodeCompleteCommand(){
		}
		
		public override void Execute()
		{
			Retain();
			
			if(Debug.isDebugBuild) Debug.Log("[Reset Code] Code Sent to Mail");
			
			hideLoading.Dispatch();
			showAlert.Dispatch(localization.GetString(TTLocalizationKey.REQUEST_RESET_CODE_SUCCESS),OnOKalert);
		}
		
		/// <summary>
		/// Alert callback; this Release is the only point where the retained command finishes.
		/// </summary>
		void OnOKalert()
		{
			Release();
		}
	}
}
