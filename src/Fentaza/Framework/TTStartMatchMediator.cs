/*
 * Connects the start-match modal to the match flow. Start shows a loading message and dispatches
 * CreateMatchSignal with the shown match's leaderboard id and its Defender; the callback either
 * alerts on failure or joins the created match with the shown one and opens the play modal.
 * Cancel, whether from the button, the alert or the Escape key, hides the modal and refreshes the
 * leaderboard.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

namespace Fentaza.Framework
{
	/// <summary>
	/// TTStartMatchMediator. Mediator for StartMatchModal
	/// </summary>
	public class TTStartMatchMediator : Mediator
	{
		
		[Inject] public TTStartMatchView view { get; set; }
	    [Inject] public IFentazaSDKConfig fentazaSDKConfig { get; set; }
	    
	    [Inject] public CreateMatchSignal createMatch { get; set; }
	    [Inject] public ShowMatchModalSignal showMatchModal { get; set; }
		[Inject] public HideModalSignal hideModal { get; set; }
		[Inject] public ShowLoadingSignal showLoading { get; set; }
		[Inject] public HideLoadingSignal hideLoading { get; set; }
		[Inject] public ShowAlertSignal showAlert { get; set; }
		[Inject] public ITTLocalization localization { get; set; }

		[Inject] public RefreshLeaderboardSignal refreshLeaderboard { get; set; }

		public override void OnRegister ()
		{
			// Listeners added here are removed in OnRemove so a removed mediator stops receiving
			// view clicks.
			view.onStartClick.AddListener (OnStart);
			view.onCancelClick.AddListener (OnCancel);
		}

		public override void OnRemove ()
		{
			view.onStartClick.RemoveListener (OnStart);
			view.onCancelClick.RemoveListener (OnCancel);
		}

		private void OnStart ()
		{
			Debug.Log ("Creating Match . . .");
			showLoading.Dispatch(localization.GetString(TTLocalizationKey.MATCH_CREATE_PROCESS));
			CreateMatch ();
		}

		private void OnCancel ()
		{
			Debug.Log ("Cancel Create Match");
			hideModal.Dispatch ();
			refreshLeaderboard.Dispatch ();
		}

		private void CreateMatch ()
		{
			string leaderboardObjectId = view.MatchModel.Leaderboard.ObjectID;
			Debug.Log(leaderboardObjectId);
			TTPlayerModel player = view.MatchModel.Defender;
			createMatch.Dispatch(leaderboardObjectId, player, OnMatchCreated);
		}

		private void OnMatchCreated(TTMatchModel createdMatch)
		{
			hideLoading.Dispatch();
			// A null match means creation failed; the alert's callback is OnCancel, so dismissing
			// it closes the modal and refreshes the leaderboard.
			if(createdMatch == null)
			{
				showAlert.Dispatch(localization.GetString(TTLocalizationKey.MATCH_CREATE_FAIL), OnCancel);
				return;
			}

			createdMatch.JoinMatchModel(view.MatchModel);
                showMatchModal.Dispatch(TTMatchModal.PLAY_MATCH, createdMatch);
		}

	    private void Update()
	    {
	        // Unity calls Update every frame; Escape is ignored unless the SDK view is currently
	        // shown.
	        if (!fentazaSDKConfig.isViewShown) return;
	        if (Input.GetKeyDown(KeyCode.Escape))
	        {
	            OnCancel();
	        }

	    }
	}
}
