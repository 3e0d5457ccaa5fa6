/*
 * Drives the play-or-decline match modal. Accept dispatches PlayMatchSignal with the match's
 * leaderboard id and the match. Decline, or Escape while the SDK view is shown, shows a loading
 * message and dispatches CancelMatchSignal with OnMatchCancelled as the callback. That callback
 * hides the loading message and shows a success or failure alert whose action hides the modal and
 * refreshes the leaderboard.
 */
using strange.extensions.mediation.impl;
using Fentaza.Framework;
using UnityEngine;

namespace Fentaza.Framework
{
	public class TTPlayMatchMediator : Mediator
	{
		[Inject]
		public TTPlayMatchView view { get; set; }

		[Inject]
		public IFentazaSDKConfig fentazaSDKConfig { get; set; }

		[Inject]
		public HideModalSignal hideModalSignal { get; set; }

		[Inject]
		public RefreshLeaderboardSignal refreshLeaderboard { get; set; }

		[Inject]
		public CancelMatchSignal cancelMatchSignal { get; set; }

		[Inject]
		public PlayMatchSignal playMatch { get; set; }
		
		[Inject]
		public SubmitMatchSignal submitMatchSignal { get; set; }
		
		[Inject]
		public ShowLoadingSignal showLoadingSignal { get; set; }
		
		[Inject]
		public HideLoadingSignal hideLoadingSignal { get; set; }
		
		[Inject]
		public ShowAlertSignal showAlert { get; set; }

		[Inject]
		public ITTLocalization localization { get; set; }
		
		public override void OnRegister ()
		{
			view.onPlayClick.AddListener (OnPlay);
			view.onCancelClick.AddListener (OnCancel);
		}
		
		public override void OnRemove ()
		{
			view.onPlayClick.RemoveListener (OnPlay);
			view.onCancelClick.RemoveListener (OnCancel);
		}
		
		private void OnPlay()
		{


			Debug.Log ("Leaderboard ID : " + view.MatchModel.Leaderboard.ObjectID);

			// Play the match normal way
			playMatch.Dispatch(view.MatchModel.Leaderboard.ObjectID, view.MatchModel);
		}
		
		private void OnCancel()
		{
			Debug.Log ("Cancel Match : " + view.MatchModel);
			showLoadingSignal.Dispatch (localization.GetString(TTLocalizationKey.MATCH_CANCEL_PROCESS));
			cancelMatchSignal.Dispatch (view.MatchModel, OnMatchCancelled);

		}

		/// <summary>
		/// Receives true only when the cancel request returns 200; any other outcome passes false,
		/// and both paths give the alert HideModal as its action.
		/// </summary>
		private void OnMatchCancelled(bool isSuccess)
		{
			hideLoadingSignal.Dispatch ();

			// Show alert according to status 
			if	(isSuccess)
			{
				showAlert.Dispatch(localization.GetString(TTLocalizationKey.MATCH_CANCEL_SUCCESS), HideModal);
			}
			else
			{
				showAlert.Dispatch(localization.GetString(TTLocalizationKey.MATCH_CANCEL_FAIL), HideModal);
			}


		}

		private void HideModal()
		{
			hideModalSignal.Dispatch();
			refreshLeaderboard.Dispatch ();
		}
		
		private void Update()
		{
			// Cancel on back key
			if	(fentazaSDKConfig.isViewShown && Input.GetKeyDown (KeyCode.Escape))
			{
				OnCancel();
			}
		}
	}
}
