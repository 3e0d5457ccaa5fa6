/*
 * Runs the leaderboard screen: it turns view events into leaderboard requests, match modals and
 * archiving, and renders results and a reset countdown back into the view. Requests go out through
 * the global or social signal according to the current scope, and replies arrive through the
 * success and fail signals. One in-flight flag blocks overlapping requests, and an outdated flag
 * makes a late reply trigger a fresh request instead of being shown. Update handles Escape,
 * re-fetches server UTC time every 240 seconds and advances the cached time locally every 5
 * seconds.
 */
using System;
using strange.extensions.mediation.impl;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;

namespace Fentaza.Framework
{
	public class GetLeaderboardFailSignal : Signal { }

	public class SubmitScoreSignal : Signal<string, int, Action<bool>> { }

    public class RefreshLeaderboardSignal : Signal { }

    public class TTLeaderboardMediator : Mediator
    {
		[Inject]
		public TTLeaderboardView view { get; set; }

		[Inject]
		public GetGlobalLeaderboardSignal s_getGlobalLeaderboard { get; set; }

		[Inject]
		public GetSocialLeaderboardSignal s_getSocialLeaderboard { get; set; }

		[Inject]
		public SubmitScoreSignal submitScore { get; set; }

		[Inject]
		public RefreshLeaderboardSignal refreshLeaderboard { get; set; }

		[Inject]
		public GetUTCTimeSignal getUTCtime { get; set; }

		[Inject]
		public GetLeaderboardSuccessSignal getLeaderboardSuccess { get; set; }

		[Inject]
		public GetLeaderboardFailSignal getLeaderboardFail { get; set; }

		[Inject]
		public ArchiveMatchSignal archiveMatch { get; set; }

        [Inject]
        public ShowMatchModalSignal showMatchModal { get; set; }

        [Inject]
        public ShowLoadingSignal showLoading { get; set; }

        [Inject]
        public HideLoadingSignal hideLoading { get; set; }

		[Inject]
		public HideFentazaViewSignal hideFentazaView { get; set; }

		[Inject]
		public ITTLocalization localization { get; set; }

		[Inject]
		public ITTLeaderboardRepositoryModel leaderboardRepo { get; set; }

		[Inject]
		public IFentazaSDKConfig fentazaSDKConfig { get; set; }

		/// <summary>
		/// Starting selection is the weekly board in global scope.
		/// </summary>
		private TTLeaderboardTimeFrame timeFrame = TTLeaderboardTimeFrame.Weekly;
		private string scope = "global";
		/// <summary>
		/// Makes OnRegister run Init only once; later enables reach Init through OnEnable instead.
		/// </summary>
		private bool isBindingDone;

		/// <summary>
		/// True from dispatch of a request until its success or fail reply; GetLeaderboard returns
		/// early while it is set.
		/// </summary>
		private bool isRequesting;
		/// <summary>
		/// Set when the time frame or scope changes while a request is in flight: its answer is not
		/// shown and the current choice is requested instead.
		/// </summary>
		private bool isRequestOutdated;

		/// <summary>
		/// Seconds of game time between server-time requests.
		/// </summary>
		private const float refreshRequest = 240f;
		private List<TTScoreModel> scores;
		/// <summary>
		/// Holds the device's UTC time until the first server reply, so the first countdown comes
		/// from the device clock.
		/// </summary>
		private DateTime cachedServerTime = DateTime.UtcNow;
		/// <summary>
		/// Time.time of the last server-time request, compared against refreshRequest in Update.
		/// </summary>
		private float lastServerTimeRequestTime;

        /// <summary>
        /// Seconds between local countdown refreshes, and also the amount added to cachedServerTime
        /// at each refresh so the clock keeps moving between server syncs.
        /// </summary>
        private const float refreshResetUI = 5f;
		private float lastResetUITime;

		private string leaderboardID
		{
			get
			{
				return leaderboardRepo.LeaderboardId;
			}
		}

		/// <summary>
		/// Listens both to the view and to the refresh and reply signals; every listener added here
		/// is removed in OnRemove.
		/// </summary>
		public override void OnRegister()
		{
			view.OnBackButtonClicked.AddListener (OnBackButton);
			view.OnRetryClick.AddListener(OnRetry);
			view.OnToolbarScopeSelected.AddListener (OnScopeSelected);
			view.OnToolbarTimeSelected.AddListener(OnTimeSelected);
			view.OnLeaderboardItemSelected.AddListener(OnLeaderboardItemSelected);

			refreshLeaderboard.AddListener(OnRetry);
			getLeaderboardSuccess.AddListener(OnLeaderboardRequestSuccess);
			getLeaderboardFail.AddListener(OnLeaderboardRequestFail);
			if (!isBindingDone)
			{
				Init();
				isBindingDone = true;
			}
		}

		public override void OnRemove()
		{
			view.OnBackButtonClicked.RemoveListener (OnBackButton);
			view.OnRetryClick.RemoveListener(OnRetry);
			view.OnToolbarScopeSelected.RemoveListener (OnScopeSelected);
			view.OnToolbarTimeSelected.RemoveListener(OnTimeSelected);
			view.OnLeaderboardItemSelected.RemoveListener(OnLeaderboardItemSelected);

			refreshLeaderboard.RemoveListener(OnRetry);
			getLeaderboardSuccess.RemoveListener(OnLeaderboardRequestSuccess);
			getLeaderboardFail.RemoveListener(OnLeaderboardRequestFail);
		}

		/// <summary>
		/// Does nothing until OnRegister has run Init once; after that, each re-enable restarts the
		/// timers and reloads the board.
		/// </summary>
		void OnEnable()
		{
			if (isBindingDone)
			{
				Init ();
			}
		}

		void Init()
		{
			// Resetting both timestamps puts the next server-time sync 240 s and the next local
			// tick 5 s from now.
			lastServerTimeRequestTime = Time.time;
			lastResetUITime = Time.time;
            GetLeaderboard();
			RenderResetTime();
		}

		void OnBackButton() {
			hideFentazaView.Dispatch();
		}

		void OnRetry()
		{
			GetLeaderboard();
			RenderResetTime();
		}

		void OnTimeSelected(string toolbarItemName)
		{
			// Toolbar names are parsed case-insensitively, e.g. "daily" gives Daily; a name that
			// matches no member makes Enum.Parse throw.
			timeFrame = (TTLeaderboardTimeFrame)Enum.Parse(typeof(TTLeaderboardTimeFrame), toolbarItemName, true);
			// If a request is pending, GetLeaderboard below returns early, and this flag makes the
			// pending reply re-request with the new time frame.
			isRequestOutdated = isRequesting;
            GetLeaderboard();
			RenderResetTime();
		}

		void OnScopeSelected(string toolbarItemName) {
			scope = toolbarItemName;
			// Same deferral as for the time frame; the countdown is not re-rendered because it
			// depends only on the time frame.
			isRequestOutdated = isRequesting;
            GetLeaderboard();
		}

		void OnLeaderboardItemSelected(UILeaderboardItemModel itemModel)
		{
			Debug.Log(itemModel.Category);
    		// MatchEnded and any other unlisted category do nothing here.
    		switch (itemModel.Category)
    		{
                case TTUILeaderboardItemCategory.MatchCreated:
                    showMatchModal.Dispatch(TTMatchModal.PLAY_MATCH, itemModel.MatchModel);
                    break;
                case TTUILeaderboardItemCategory.MatchSent:
                    showMatchModal.Dispatch(TTMatchModal.MATCH_SENT, itemModel.MatchModel);
                    break;
                case TTUILeaderboardItemCategory.MatchReadyToArchive:
    				ArchiveMatch(itemModel);
    				break;
                case TTUILeaderboardItemCategory.MatchOpenForChallenge:
                    showMatchModal.Dispatch(TTMatchModal.START_MATCH, itemModel.MatchModel);
					break;
    		}
		}

		void ArchiveMatch(UILeaderboardItemModel itemModel)
		{
			Debug.Log("Archiving Match");

            showLoading.Dispatch(localization.GetString(TTLocalizationKey.MATCH_ARCHIVING));
			// The success flag is ignored: loading is hidden and the archive modal is shown either
			// way.
			archiveMatch.Dispatch(itemModel.MatchModel, (isSuccess) => {
                hideLoading.Dispatch();
				showMatchModal.Dispatch(TTMatchModal.ARCHIVE_MATCH, itemModel.MatchModel);
			});
		}

        void GetLeaderboard()
        {
			// Overlapping requests are dropped here; changes from OnTimeSelected and
			// OnScopeSelected are caught up through isRequestOutdated when the pending reply
			// lands.
			if (isRequesting) {
				return;
			}
			// Clearing here means only changes made after this dispatch mark its reply as
			// outdated.
			isRequestOutdated = false;
			// Scope matching ignores case; any other scope name sends no request and leaves the
			// loading state unchanged.
			switch (scope.ToLower ())
			{
			case "global":
				GetGlobalLeaderboard ();
				break;
			case "social":
				GetSocialLeaderboard ();
				break;
			}
        }

		void UpdateResetTime()
		{
			getUTCtime.Dispatch((serverTime) => {
				// A null server time keeps the previous cached value, so the countdown continues
				// from the locally advanced clock.
				cachedServerTime = serverTime.HasValue ? serverTime.Value : cachedServerTime;
				RenderResetTime();
			});
		}

		void RenderResetTime() {
			// Time frames other than Monthly, Weekly and Daily render a zero countdown.
			TimeSpan countdown = TimeSpan.Zero;
			switch (timeFrame)
			{
				case TTLeaderboardTimeFrame.Monthly :
					countdown = cachedServerTime.CountdownToEndOfMonth ();
					break;
				case TTLeaderboardTimeFrame.Weekly :
					countdown = cachedServerTime.CountdownToEndOfWeek ();
					break;
				case TTLeaderboardTimeFrame.Daily :
					countdown = cachedServerTime.CountdownToEndOfDay ();
					break;
			}
			Debug.Log (countdown);
			view.RenderResetTime(countdown);
		}

		/// <summary>
		/// Setting IsLoading also clears the view's list and champion header. The global and social
		/// requests differ only in the signal they dispatch.
		/// </summary>
		void GetGlobalLeaderboard() {
			view.IsLoading = true;
			view.IsFailRequest = false;
			isRequesting = true;
            LeaderboardRequestModel model = new LeaderboardRequestModel(leaderboardID, timeFrame);
            s_getGlobalLeaderboard.Dispatch(model);
        }

        void GetSocialLeaderboard()
        {
			view.IsLoading = true;
			view.IsFailRequest = false;
			isRequesting = true;
            LeaderboardRequestModel model = new LeaderboardRequestModel(leaderboardID, timeFrame);
            s_getSocialLeaderboard.Dispatch(model);
        }

		void OnLeaderboardRequestSuccess(List<UILeaderboardItemModel> leaderboardItems) {
			RefreshContent(leaderboardItems);
		}

		void OnLeaderboardRequestFail() {
			view.IsLoading = false;
			isRequesting = false;
			// An outdated failure is not shown; a request for the current selection is sent
			// instead.
			if (isRequestOutdated) {
				GetLeaderboard();
				return;
			}
			view.IsFailRequest = true;
		}

		void RefreshContent(List<UILeaderboardItemModel> leaderboardItems)
		{
			view.IsLoading = false;
			isRequesting = false;
			// A reply for an outdated selection is discarded and replaced by a request for the
			// current one.
			if (isRequestOutdated) {
				GetLeaderboard();
				return;
			}
			view.IsFailRequest = false;

			// Matchmaking icons are enabled only in social scope, and then only if the repository
			// allows matchmaking.
			var isMatchmakingEnable = false;
			switch (scope.ToLower ())
			{
				case "social":
					isMatchmakingEnable = leaderboardRepo.IsMatchmakingEnable;
					break;
			}
			view.Refresh (leaderboardItems, isMatchmakingEnable, leaderboardRepo.LeaderboardName);
		}

		void Update() {
			if (fentazaSDKConfig.isViewShown)
			{
				if (Input.GetKeyDown(KeyCode.Escape)) {
					OnBackButton();
				}
			}

			// Every 240 s of game time the server time is fetched again, and its reply re-renders
			// the countdown.
			if (Time.time - lastServerTimeRequestTime > refreshRequest)
			{
				lastServerTimeRequestTime = Time.time;
				UpdateResetTime ();
			}

			if (Time.time - lastResetUITime > refreshResetUI)
			{
				lastResetUITime = Time.time;
				// Adds the fixed 5 s instead of the exact elapsed time, so a tick that lands at
				// 5.02 s still advances the clock by exactly 5 s.
				cachedServerTime = cachedServerTime.AddSeconds (refreshResetUI);
				Debug.Log (cachedServerTime);
				RenderResetTime ();
			}
		}
    }
}
