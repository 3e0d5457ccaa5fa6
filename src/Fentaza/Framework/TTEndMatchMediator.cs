/*
 * Closes the end-of-match modal when its close button fires, or on Escape while the SDK view is
 * shown, by hiding the modal and then dispatching EndMatchmakingClosedSignal. Unlike the archive
 * mediator, it does not refresh the leaderboard.
 */
using strange.extensions.mediation.impl;
using Fentaza.Framework;

namespace Fentaza.Framework
{
	public class TTEndMatchMediator : Mediator
	{
		[Inject]
		public TTEndMatchView view { get; set; }

		[Inject]
		public IFentazaSDKConfig fentazaSDKConfig { get; set; }

		[Inject]
		public HideModalSignal hideModal { get; set; }

		[Inject]
		public EndMatchmakingClosedSignal closeEndMatchmaking { get; set; }
		
		public override void OnRegister ()
		{
			view.onCloseClick.AddListener (OnClose);
		}
		
		public override void OnRemove ()
		{
			view.onCloseClick.RemoveListener (OnClose);
		}
		
		private void OnClose()
		{
			UnityEngine.Debug.Log ("Close");
			hideModal.Dispatch();
			closeEndMatchmaking.Dispatch ();
		}
		
		private void Update()
		{
			// Close on back key
			if	(fentazaSDKConfig.isViewShown && UnityEngine.Input.GetKeyDown (UnityEngine.KeyCode.Escape))
			{
				OnClose();
			}
		}
	}
}
