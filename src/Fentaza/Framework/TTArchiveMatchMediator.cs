/*
 * Connects the archived-match view's buttons to app signals: rematch opens a start-match modal for
 * the same players and leaderboard, and close hides the modal and refreshes the leaderboard.
 * Listeners are added on registration and removed on removal. The Escape key closes the modal
 * while the SDK view is shown.
 */
using strange.extensions.mediation.impl;
using Fentaza.Framework;
using UnityEngine;

namespace Fentaza.Framework
{
	public class TTArchiveMatchMediator : Mediator
	{
		[Inject]
		public TTArchiveMatchView view { get; set; }

		[Inject]
		public IFentazaSDKConfig fentazaSDKConfig { get; set; }
		
		[Inject]
		public ITTPlayerProfile playerProfile { get; set; }
		
		[Inject]
		public ShowMatchModalSignal showMatchModal { get; set; }
		
		[Inject]
		public HideModalSignal hideModal { get; set; }

		[Inject]
		public RefreshLeaderboardSignal refreshLeaderboard { get; set; }

		public override void OnRegister ()
		{
			view.onRematchClick.AddListener (OnRematch);
			view.onCloseClick.AddListener (OnClose);
		}
		
		public override void OnRemove ()
		{
			view.onRematchClick.RemoveListener(OnRematch);
			view.onCloseClick.RemoveListener (OnClose);
		}
		
		private void OnRematch()
		{
			Debug.Log ("Rematch");
			// A fresh model is built, so the rematch has no id, status or winner, and both scores
			// start at -1.
			TTMatchModel model = new TTMatchModel();
			model.Attacker = view.MatchModel.Attacker;
			model.Defender = view.MatchModel.Defender;
			model.Leaderboard = view.MatchModel.Leaderboard;

			showMatchModal.Dispatch(TTMatchModal.START_MATCH, model);
		}
		
		private void OnClose()
		{
			Debug.Log ("Close");


			hideModal.Dispatch();
			refreshLeaderboard.Dispatch ();

		}
		
		private void Update()
		{
			// Close on back key
			if	(fentazaSDKConfig.isViewShown && Input.GetKeyDown (KeyCode.Escape))
			{
				OnClose();
			}
		}
	}
}
