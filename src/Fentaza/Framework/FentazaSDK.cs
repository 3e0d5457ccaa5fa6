/*
 * Serves as the game's single static entry point to the SDK. It is a MonoBehaviour whose public
 * properties are filled by strange's injection, and its [PostConstruct] Init stores it in the
 * static _instance so the nested static classes can reach those dependencies. Each nested class
 * checks login or init state where needed, dispatches an injected signal, and returns the result
 * through a delegate the caller supplies. Some requests keep their pending callback in one
 * instance field and listen on shared success and fail signals, removing both listeners when
 * either one fires. Init attaches the ad, purchase, notification and view-state relays, and
 * OnDestroy removes them.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;

using playerio;

namespace Fentaza.Framework {
    public partial class FentazaSDK : MonoBehaviour {

        /// <summary>
        /// Assigned only in Init, and every static member reads through it. Before injection
        /// completes, the state properties return false and the other static calls throw.
        /// </summary>
        static FentazaSDK _instance;
        /// <summary>
        /// Pending callbacks for requests answered through separate success and fail signals. Each
        /// field holds only the most recent caller, so a second request sent before the first reply
        /// replaces the earlier callback.
        /// </summary>
        FentazaSDKDelegate.delegateGetLeaderboardInfoComplete onGetInfoComplete;
        FentazaSDKDelegate.delegateGetLeaderboardScoreComplete onGetScoreComplete;
        FentazaSDKDelegate.delegateLoginComplete loginComplete;
        FentazaSDKDelegate.delegateUnlinkCompleteHandler unlinkComplete;
        FentazaSDKDelegate.delegateGetMatchesComplete _onGetMatchesComplete;

		/// <summary>
		/// Filled by Achievement.TriggerAchievement and emptied in one go by Achievement.ShowToast.
		/// </summary>
		Queue<string> achievementMessages = new Queue<string>();

        /// <summary>
        /// Raised with the new shown state each time the config reports a view show-state change,
        /// relayed through OnViewStateChanged.
        /// </summary>
        public static event FentazaSDKDelegate.delegateFentazaViewStateHandler onViewStateChangedEvent;

        public static FentazaSDK Instance {
            get {
                return _instance;
            }
        }

        #region UnityEvents

        /// <summary>
        /// strange calls a [PostConstruct] method after it has injected the properties, so the
        /// injected services and signals below are usable here. The relay AddListener calls read
        /// _instance, so the assignment has to come before them.
        /// </summary>
        [PostConstruct]
        public void Init () {
            _instance = this;
            Debug.Log ("Record Session");

            Advertisement.AddListener ();
            InAppPurchase.AddListener ();
            Notification.AddListener ();
			// An end-session signal is dispatched once during startup, after the ad, purchase and
			// notification relays are attached.
			endSession.Dispatch ();

            // Must follow the _instance assignment, because AddCoreListener reads
            // fentazaSDKconfig through _instance.
            AddCoreListener();
            // The native notification service receives this GameObject here, and OnDestroy calls
            // CleanUp on it to match.
            nativeNotification.Init(this.gameObject);
        }

        [Inject]
        public ShowViewSignal showViewSignal { get; set; }

        [Inject]
        public ShowToastSignal showToastSignal { get; set; }

        /// <summary>
        /// Dispatched by OnApplicationFocus, and the end-session signal is also dispatched once
        /// from Init.
        /// </summary>
        [Inject]
		public StartSessionSignal startSession { get; set; }

		[Inject]
		public EndSessionSignal endSession { get; set; }

        /// <summary>
        /// Unity calls this with true when the app gains focus and false when it loses focus, which
        /// map to the start-session and end-session signals. The null checks cover a focus change
        /// that arrives before injection has set the signals.
        /// </summary>
        void OnApplicationFocus (bool isFocus) {
            if (isFocus) {
                if (startSession != null) {
					startSession.Dispatch ();
                }
            }
            else {
				if (endSession != null) {
					endSession.Dispatch ();
				}
            }
        }

        /// <summary>
        /// Undoes each subscription made in Init, in the same order, so the services stop calling
        /// this object's relay handlers.
        /// </summary>
        void OnDestroy () {
            Advertisement.RemoveListener ();
            InAppPurchase.RemoveListener ();
            Notification.RemoveListener ();
            RemoveCoreListener();
            nativeNotification.CleanUp();
        }

        #endregion

        /// <summary>
        /// Holds the login, view-shown and matchmaking flags read by the static properties, and
        /// raises the show-state event that AddCoreListener subscribes to.
        /// </summary>
        [Inject]
        public IFentazaSDKConfig fentazaSDKconfig { get; set; }

        [Inject]
        public ISocialModel socialModel { get; set; }

        //============ PUBLIC Delegates ==============//

        #region PUBLIC Delegates
        public static bool IsLogin {
            // Returns false until Init has set _instance; after that it reads the injected
            // config's flag, and the same holds for the three properties below.
            get {
                if (_instance == null) return false;
                return _instance.fentazaSDKconfig.isLoggedin;
            }
        }

        public static bool IsFentazaShown {
            get {
                if (_instance == null) return false;
                return _instance.fentazaSDKconfig.isViewShown;
            }
        }

        public static bool isInitComplete {
            get {
                if (_instance == null) return false;
                // Init completion comes from the social model rather than the config. The
                // view-opening calls are gated on this, while most data requests are gated on
                // IsLogin.
                return _instance.socialModel.IsInitialized;
            }
        }

        public static bool isInMatchmaking {
            get {
                if (_instance == null) return false;
                return _instance.fentazaSDKconfig.isInMatchmaking;
            }
        }

        #endregion

        //============ PUBLIC METHODS ==============//

        #region PUBLIC METHODS

        private void AddCoreListener () {
            // Subscribes OnViewStateChanged to the config's event, which passes each change on to
            // the static onViewStateChangedEvent.
            _instance.fentazaSDKconfig.onViewShowStateChangedEvent += OnViewStateChanged;
        }

        private void RemoveCoreListener () {
            _instance.fentazaSDKconfig.onViewShowStateChangedEvent -= OnViewStateChanged;
        }

        private void OnViewStateChanged (bool isFentazaViewShown) {
            if (onViewStateChangedEvent != null) {
                onViewStateChangedEvent (isFentazaViewShown);
            }
        }

        public static void Init (FentazaSDKDelegate.delegateInitComplete onInitComplete) {
        }

        [Inject]
        public GetUTCTimeSignal getUTCTime { get; set; }

        /// <summary>
        /// When the user is not logged in, it only logs a warning and returns, so onGetserverTime
        /// is never called. Otherwise the signal's result, which can be null, goes to the callback.
        /// </summary>
        public static void GetServerTime (FentazaSDKDelegate.delegateServerTimeComplete onGetserverTime) {
            if (!IsLogin) {
                Debug.LogWarning ("User Not Login, Cancelling");
                return;
            }

            Debug.Log ("[ Fentaza SDK ] Get Server Time UTC");
            try {
                _instance.getUTCTime.Dispatch ((DateTime? utcTime) => {
                    if (onGetserverTime != null) {
                        onGetserverTime (utcTime);
                    }
                });
            }
            catch (NullReferenceException) {
                if (onGetserverTime != null) {
                    onGetserverTime (null);
                }
            }

        }

        #endregion      

        //============ SERVICE ==============//
        #region MEMBER

        #region ACHIEVEMENT MEMBER
        [Inject]
        public TriggerAchievementSignal requestAchievement { get; set; }
        #endregion

        #region LEADERBOARD MEMBER
        /// <summary>
        /// Receives the leaderboard id from Leaderboard.ShowView before the leaderboard view is
        /// requested.
        /// </summary>
        [Inject]
        public ITTLeaderboardRepositoryModel leaderboardRepo { get; set; }

        [Inject]
        public GetLeaderboardInfoSignal getLeaderboardInfo { get; set; }

        [Inject]
        public LeaderboardInfoRequestSuccessSignal leaderboardInfoSuccess { get; set; }

        [Inject]
        public LeaderboardInfoRequestFailSignal leaderboardInfoFail { get; set; }

        [Inject]
        public GetGlobalScoresSignal getGlobalScores { get; set; }

        [Inject]
        public GetSocialScoresSignal getSocialScores { get; set; }

        [Inject]
        public GetScoreSuccessSignal getScoreSuccess { get; set; }

        [Inject]
        public GetScoreFailSignal getScoreFail { get; set; }

        [Inject]
        public SubmitScoreSignal submitScore { get; set; }
        #endregion

        #region AUTHENTICATION MEMBER
        [Inject]
        public ShowLoginModalSignal showLogin { get; set; }

        [Inject]
        public LogoutSignal logoutSignal { get; set; }

        [Inject]
        public LoginSuccessSignal onLoginSuccessSignal { get; set; }

        [Inject]
        public UnlinkFacebookSignal unlinkFacebookSignal { get; set; }

        [Inject]
        public UnlinkFailSignal onUnlinkFailSignal { get; set; }

        [Inject]
        public UnlinkSuccessSignal onUnlinkSuccesSignal { get; set; }
        #endregion

        #region GIFTING MEMBER
        [Inject]
        public GiveItemsSignal giveItems { get; set; }

        [Inject]
        public AskForItemsSignal askForItems { get; set; }
        #endregion

        #region MATCHMAKING MEMBER
        [Inject]
        public RequestMatchNotificationSignal matchNotification { get; set; }

        [Inject]
        public RequestMatchNotifSuccessSignal matchNotifSuccess { get; set; }

        [Inject]
        public RequestMatchNotifFailSignal matchNotifFail { get; set; }

        [Inject]
        public CreateMatchSignal createMatch { get; set; }

        [Inject]
        public CancelMatchSignal cancelMatch { get; set; }

        [Inject]
        public SubmitMatchSignal submitMatchScore { get; set; }

        [Inject]
        public ArchiveMatchSignal archiveMatch { get; set; }

        /// <summary>
        /// Supplies currentActiveMatch, which Matchmaking.SubmitMatchScore submits with the score.
        /// </summary>
        [Inject]
        public ITTMatchmakingRepositoryModel matchmakingRepo { get; set; }
        #endregion

        #region MATCHMAKING MODAL
        [Inject]
        public ShowMatchModalSignal showMatchModal { get; set; }

        [Inject]
        public EndMatchmakingClosedSignal closeEndMatchModal { get; set; }
        #endregion

        #region NOTIFICATION
        /// <summary>
        /// Initialised in Init and cleaned up in OnDestroy; the Notification class forwards its
        /// scheduling and click calls to it.
        /// </summary>
        [Inject]
        public ITTNativeNotification nativeNotification { get; set; }
        #endregion

        #region SOCIAL MEMBER
        [Inject]
		public SendInviteSignal inviteFriends { get; set; }

		[Inject]
		public SocialPostSignal socialPostSignal { get; set; }

        [Inject]
        public SocialPostScreenshotSignal socialPostScreenshotSignal { get; set; }

        [Inject]
        public SocialPostImageSignal socialPostImageSignal { get; set; }

        [Inject]
        public SocialPostImageTextureSignal socialPostImageTextureSignal { get; set; }

        [Inject]
        public SendInviteCompletedSignal sendInviteCompletedSignal { get; set; }

        [Inject]
        public SocialPostCompletedSignal socialPostCompleteSignal { get; set; }

        [Inject]
        public SocialPostScreenshotCompletedSignal socialPostScreenshotCompletedSignal { get; set; }

        [Inject]
        public SocialPostImageCompletedSignal socialPostImageCompletedSignal { get; set; }
        #endregion

        #region CLOUD SAVE MEMBER
        [Inject]
        public UploadSaveSignal uploadSave { get; set; }

        [Inject]
        public DownloadSaveSignal downloadSave { get; set; }

        [Inject]
        public DeleteSaveSignal deleteSave { get; set; }
        #endregion

        #region DESTROY ALL VIEWS MODALS
        [Inject]
        public DestroyViewsAndModalsSignal destroyViewsAndModals { get; set; }
        #endregion

        /// <summary>
        /// Unity sends this message after a scene finishes loading, so every newly loaded scene
        /// dispatches the signal that tears down open SDK views and modals.
        /// </summary>
        void OnLevelWasLoaded (int level) {
            if (destroyViewsAndModals != null) {
                destroyViewsAndModals.Dispatch ();
            }
        }

        #region ADVERTISEMENT MEMBER
        /// <summary>
        /// Three IAdsService implementations are told apart by the AdsProvider name passed to
        /// Inject, and Advertisement selects among them using the same enum.
        /// </summary>
        [Inject (AdsProvider.GoogleMobileAds)]
        public IAdsService googleService { get; set; }

        [Inject (AdsProvider.Chartboost)]
        public IAdsService chartboostService { get; set; }

        [Inject (AdsProvider.UnityAds)]
        public IAdsService unityService { get; set; }
        #endregion

        #region ANALYTICS MEMBER
        /// <summary>
        /// Two analytics services are bound by AnalyticsProvider name, and Analytics sends every
        /// call to both.
        /// </summary>
        [Inject (AnalyticsProvider.Amazon)]
        public IAnalyticsService amazonAnalytics { get; set; }

        [Inject (AnalyticsProvider.Unity)]
        public IAnalyticsService unityAnalytics { get; set; }
        #endregion

        #region IAP MEMBER
        /// <summary>
        /// The single purchase service whose events InAppPurchase relays and to which it forwards
        /// purchase, restore and price requests.
        /// </summary>
        [Inject]
        public IIAPService iapService { get; set; }
        #endregion

        #region CRASHLYTICS MEMBER
        [Inject]
        public ForceAppCrashSignal forceAppCrashSignal { get; set; }

        [Inject]
        public ShowFeedbackFormSignal showFeedbackFormSignal { get; set; }
        #endregion

        #region NOTIFICATION MEMBER
        [Inject]
        public RegisterPushNotificationSignal registerPushNotificationSignal { get; set; }

        [Inject]
        public UnregisterPushNotificationSignal unregisterPushNotificationSignal { get; set; }
        #endregion

        #endregion

        #region ACHIEVEMENT
        public static class Achievement {
            public static void TriggerAchievement (string achievementId, FentazaSDKDelegate.delegateAchievementTriggerComplete onTriggerComplete = null) {
                Debug.Log ("[ Fentaza SDK ] Trigger Achievement");
                // An exception thrown while dispatching lands in the catch; a refused or failed
                // trigger calls back with null, which reports onTriggerComplete(false).
                try {
                    // The lambda runs when the signal reports back. On success, each message from
                    // the transaction's actions is queued for a later ShowToast rather than shown
                    // at once.
                    _instance.requestAchievement.Dispatch (achievementId, (TTAchievementTransactionModel achievementTransaction) => {
                        Debug.Log ("-- achievement result --");
                        if (achievementTransaction == null) {
                            if (onTriggerComplete != null) {
                                onTriggerComplete (false);
                            }
                            return;
                        }

                        // Messages are appended in list order and are not deduplicated, so two
                        // triggers that each yield a message queue two entries.
                        List<string> messages = achievementTransaction.AchievementActions.ToMessageList();
						for(int i = 0; i < messages.Count; i++) {
							_instance.achievementMessages.Enqueue(messages[i]);
						}

                        if (onTriggerComplete != null) {
                            onTriggerComplete (true);
                        }
                    });
                }
                catch (NullReferenceException) {
                    Debug.LogError ("Fail Retrieve Achievement"); 
                    if (onTriggerComplete != null) {
                        onTriggerComplete (false);
                    }
                }
            }

			/// <summary>
			/// Copies the queued messages into a list and clears the queue before dispatching, so
			/// each message is shown by at most one toast. With an empty queue, an empty list is
			/// still dispatched. The click callback is optional.
			/// </summary>
			public static void ShowToast (FentazaSDKDelegate.delegateAchievementToastClicked onToastClicked = null) {
				List<string> messages = _instance.achievementMessages.ToList<string>();
				_instance.achievementMessages.Clear();
				_instance.showToastSignal.Dispatch(messages, () => {
					Debug.Log("Toast Clicked");
					if(onToastClicked != null) {
						onToastClicked();
					}
				});
			}
        }
        #endregion

		#region LEADERBOARD
        public static class Leaderboard {
            /// <summary>
            /// Gated on init rather than login. The id is written to the leaderboard repository
            /// before the view signal is dispatched, because the signal carries only the view type.
            /// </summary>
            public static void ShowView (string leaderboardId) {
                Debug.Log ("[ Fentaza SDK ] Show Leaderboard View");

                if (!isInitComplete) {
                    Debug.LogWarning ("Init Not Complete, Cancelling");
                    return;
                }

                _instance.leaderboardRepo.LeaderboardId = leaderboardId;
                _instance.showViewSignal.Dispatch (TTViewType.LEADERBOARD);
            }

            /// <summary>
            /// Stores the callback, listens on both the success and fail signals, then dispatches.
            /// Whichever signal fires first removes both listeners and reports once. When not
            /// logged in, it returns without ever calling back.
            /// </summary>
            public static void GetInfo (string leaderboardId, FentazaSDKDelegate.delegateGetLeaderboardInfoComplete onGetInfoComplete) {
                if (!IsLogin) {
                    Debug.LogWarning ("User Not Login, Cancelling");
                    return;
                }

                Debug.Log ("[ Fentaza SDK ] Get Leaderboard Info");
                LeaderboardRequestModel model = new LeaderboardRequestModel (leaderboardId);

                _instance.onGetInfoComplete = onGetInfoComplete;
                _instance.leaderboardInfoSuccess.AddListener (OnInfoSuccess);
                _instance.leaderboardInfoFail.AddListener (OnInfoFail);

                _instance.getLeaderboardInfo.Dispatch (model);
            }

            /// <summary>
            /// Both listeners are removed before the callback runs, so a callback that starts
            /// another GetInfo registers fresh listeners that this reply does not remove.
            /// </summary>
            static void OnInfoSuccess (TTLeaderboardModel leaderboard) {
                Debug.Log ("[Fentaza SDK] Leaderboard Info Success");

                _instance.leaderboardInfoSuccess.RemoveListener (OnInfoSuccess);
                _instance.leaderboardInfoFail.RemoveListener (OnInfoFail);

                if (_instance.onGetInfoComplete != null) {
                    _instance.onGetInfoComplete (leaderboard);
                }
            }

            /// <summary>
            /// Failure is reported as null, so callers tell failure from a result by testing for
            /// null.
            /// </summary>
            static void OnInfoFail () {
                Debug.LogError ("[Fentaza SDK] Leaderboard Info Fail");

                _instance.leaderboardInfoSuccess.RemoveListener (OnInfoSuccess);
                _instance.leaderboardInfoFail.RemoveListener (OnInfoFail);

                if (_instance.onGetInfoComplete != null) {
                    _instance.onGetInfoComplete (null);
                }
            }

            /// <summary>
            /// The result comes back through a lambda passed with the signal rather than through a
            /// shared field, so no listener cleanup is needed; the callback receives the signal's
            /// success flag.
            /// </summary>
            public static void SubmitScore (string leaderboadID, int score, FentazaSDKDelegate.delegateSubmitLeaderboardScoreComplete onSubmitComplete) {
                if (!IsLogin) {
                    Debug.LogWarning ("User Not Login, Cancelling");
                    return;
                }

                Debug.Log ("[ Fentaza SDK ] Submit Leaderboard Score");

                _instance.submitScore.Dispatch (leaderboadID, score, (bool isSuccess) => {
                    if (onSubmitComplete != null) {
                        onSubmitComplete (isSuccess);
                    }
                }
                               );
            }

            /// <summary>
            /// Global and social score requests share onGetScoreComplete and the same success and
            /// fail signals, so a reply goes to whichever callback the latest of the two calls
            /// stored.
            /// </summary>
            public static void GetGlobalScores (string leaderboardId, TTLeaderboardTimeFrame timeFrame, FentazaSDKDelegate.delegateGetLeaderboardScoreComplete onGetScoreComplete) {
                if (!IsLogin) {
                    Debug.LogWarning ("User Not Login, Cancelling");
                    return;
                }

                Debug.Log ("[ Fentaza SDK ] Get Global Scores");

                _instance.onGetScoreComplete = onGetScoreComplete;
                _instance.getScoreSuccess.AddListener (OnScoreSuccess);
                _instance.getScoreFail.AddListener (OnScoreFail);

                // Uses the same request model type as GetInfo, with a time frame added.
                LeaderboardRequestModel model = new LeaderboardRequestModel (leaderboardId, timeFrame);

                _instance.getGlobalScores.Dispatch (model);
            }

            public static void GetSocialScores (string leaderboardId, TTLeaderboardTimeFrame timeFrame, FentazaSDKDelegate.delegateGetLeaderboardScoreComplete onGetScoreComplete) {
                if (!IsLogin) {
                    Debug.LogWarning ("User Not Login, Cancelling");
                    return;
                }

                Debug.Log ("[ Fentaza SDK ] Get Social Scores");

                _instance.onGetScoreComplete = onGetScoreComplete;
                _instance.getScoreSuccess.AddListener (OnScoreSuccess);
                _instance.getScoreFail.AddListener (OnScoreFail);

                LeaderboardRequestModel model = new LeaderboardRequestModel (leaderboardId, timeFrame);

                // Differs from GetGlobalScores only in the signal it dispatches.
                _instance.getSocialScores.Dispatch (model);
            }

            static void OnScoreSuccess (List<TTScoreModel> scores) {
                Debug.Log ("[Fentaza SDK] Get Score Success");

                _instance.getScoreSuccess.RemoveListener (OnScoreSuccess);
                _instance.getScoreFail.RemoveListener (OnScoreFail);

                if (_instance.onGetScoreComplete != null) {
                    _instance.onGetScoreComplete (scores);
                }
            }

            /// <summary>
            /// Failure is reported as null rather than as an empty list.
            /// </summary>
            static void OnScoreFail () {
                Debug.LogError ("[Fentaza SDK] Get Score Fail");

                _instance.getScoreSuccess.RemoveListener (OnScoreSuccess);
                _instance.getScoreFail.RemoveListener (OnScoreFail);

                if (_instance.onGetScoreComplete != null) {
                    _instance.onGetScoreComplete (null);
                }
            }
        }
		#endregion

		#region AUTHENTICATION
        public static class Authentication {
            /// <summary>
            /// Only login success is listened for, so onLoginComplete is called with true if a
            /// login succeeds and is not called at all otherwise. It does nothing before init
            /// completes.
            /// </summary>
            public static void ShowLoginView (FentazaSDKDelegate.delegateLoginComplete onLoginComplete = null) {
                if (!isInitComplete) {
                    Debug.LogWarning ("Init Not Complete, Cancelling");
                    return;
                }

                // Stored in the shared loginComplete field, replacing any earlier pending
                // callback.
                _instance.loginComplete = onLoginComplete;

                _instance.onLoginSuccessSignal.AddListener (OnLoginComplete);
                _instance.showLogin.Dispatch (TTLoginModal.SOCIAL_LOGIN);
            }

            public static void Logout () {
                _instance.logoutSignal.Dispatch ();
            }

            /// <summary>
            /// Removes itself first, so each ShowLoginView call yields at most one callback.
            /// </summary>
            static void OnLoginComplete () {
                _instance.onLoginSuccessSignal.RemoveListener (OnLoginComplete);

                if (_instance.loginComplete != null) {
                    _instance.loginComplete (true);
                }
            }

            /// <summary>
            /// Checks neither login nor init. AddOnce detaches each handler after its first
            /// dispatch, and success and failure report true and false through the stored
            /// unlinkComplete.
            /// </summary>
            public static void UnlinkFacebook (FentazaSDKDelegate.delegateUnlinkCompleteHandler onUnlinkComplete = null) {
                _instance.unlinkComplete = onUnlinkComplete;
                _instance.onUnlinkSuccesSignal.AddOnce (OnUnlinkSuccess);
                _instance.onUnlinkFailSignal.AddOnce (OnUnlinkFail);

                _instance.unlinkFacebookSignal.Dispatch ();
            }

            static void OnUnlinkSuccess () {
                if (_instance.unlinkComplete != null) {
                    _instance.unlinkComplete (true);
                }
            }

            static void OnUnlinkFail () {
                if (_instance.unlinkComplete != null) {
                    _instance.unlinkComplete (false);
                }
            }

            
        }
        #endregion

		#region GIFTING
        public static class Gifting {
            /// <summary>
            /// Requires login, then dispatches the item id with TTGiftingType.Ask.
            /// </summary>
            public static void ShowAskItemView (string itemId, FentazaSDKDelegate.delegateAskItemComplete onAskComplete = null) {
                if (!IsLogin) {
                    Debug.LogWarning ("User Not Login, Cancelling");
                    return;
                }

                _instance.askForItems.Dispatch (itemId, TTGiftingType.Ask);
            }

            /// <summary>
            /// Requires login, then dispatches the item id with TTGiftingType.Give.
            /// </summary>
            public static void ShowGiveItemView (string itemId, FentazaSDKDelegate.delegateGiveItemComplete onGiveComplete = null) {
                if (!IsLogin) {
                    Debug.LogWarning ("User Not Login, Cancelling");
                    return;
                }

                _instance.giveItems.Dispatch (itemId, TTGiftingType.Give);
            }
        }
		#endregion

        #region MATCHMAKING
        public static class Matchmaking {
            /// <summary>
            /// Holds the caller's close callback between ShowEndMatchView and CloseEndMatchView.
            /// Because it is static, only one end-match view's callback is kept at a time.
            /// </summary>
            static Action OnCloseViewCallback;

            /// <summary>
            /// Checks neither login nor init and follows the same shared-field pattern as
            /// Leaderboard.GetInfo; failure is reported as null.
            /// </summary>
            public static void GetMatches (string leaderboardId, FentazaSDKDelegate.delegateGetMatchesComplete onGetMatchesCompleted) {
                _instance._onGetMatchesComplete = onGetMatchesCompleted;

                _instance.matchNotifSuccess.AddListener (OnRequestMatchSuccess);
                _instance.matchNotifFail.AddListener (OnRequestMatchFail);

                LeaderboardRequestModel model = new LeaderboardRequestModel (leaderboardId);
                _instance.matchNotification.Dispatch (model);
            }

            static void OnRequestMatchSuccess (List<TTMatchModel> matches) {
                _instance.matchNotifSuccess.RemoveListener (OnRequestMatchSuccess);
                _instance.matchNotifFail.RemoveListener (OnRequestMatchFail);

                if (_instance._onGetMatchesComplete != null) {
                    _instance._onGetMatchesComplete (matches);
                }
            }

            static void OnRequestMatchFail () {
                _instance.matchNotifSuccess.RemoveListener (OnRequestMatchSuccess);
                _instance.matchNotifFail.RemoveListener (OnRequestMatchFail);

                if (_instance._onGetMatchesComplete != null) {
                    _instance._onGetMatchesComplete (null);
                }
            }

            /// <summary>
            /// The callback receives whatever match the create signal reports back.
            /// </summary>
            public static void CreateMatch (string leaderboardId, TTPlayerModel defender, FentazaSDKDelegate.delegateMatchCreate onMatchCreated) {
                _instance.createMatch.Dispatch (leaderboardId, defender, (TTMatchModel createdMatch) => {
                    onMatchCreated (createdMatch);
                }
                               );
            }

            public static void CancelMatch (TTMatchModel match, FentazaSDKDelegate.delegateMatchCancel onMatchCancelled) {
                _instance.cancelMatch.Dispatch (match, (bool isSuccess) => {
                    onMatchCancelled (isSuccess);
                }
                               );
            }

            public static void ArchiveMatch (TTMatchModel match, FentazaSDKDelegate.delegateMatchArchive onMatchArchived) {
                _instance.archiveMatch.Dispatch (match, (bool isSuccess) => {
                    onMatchArchived (isSuccess);
                }
                               );
            }

            /// <summary>
            /// Does nothing when the config says matchmaking is not active, and in that case
            /// OnEndMatchmakingViewClosed is never called. Otherwise the repository's current
            /// active match is submitted with the score, and the returned result goes to
            /// ShowEndMatchView.
            /// </summary>
            public static void SubmitMatchScore (int score, Action OnEndMatchmakingViewClosed) {
                if (_instance.fentazaSDKconfig.isInMatchmaking) {
                    _instance.submitMatchScore.Dispatch (_instance.matchmakingRepo.currentActiveMatch, score, (TTMatchModel matchResult) => {
                        ShowEndMatchView (matchResult, OnEndMatchmakingViewClosed);
                    });
                }
            }

            /// <summary>
            /// When there is no match or no winner, the close callback runs at once and no modal
            /// appears. For example, a result whose Winner is "" calls OnCloseView immediately,
            /// while a non-empty Winner shows the END_MATCH modal and holds OnCloseView until the
            /// close signal arrives.
            /// </summary>
            public static void ShowEndMatchView (TTMatchModel match, Action OnCloseView) {
                if (match == null) {
                    if (OnCloseView != null) OnCloseView ();
                    return;
                }

                if (string.IsNullOrEmpty (match.Winner)) {
                    if (OnCloseView != null) OnCloseView ();
                    return;
                }

                // The close listener and the callback are in place before the modal is requested,
                // so a close reported during the dispatch is still handled.
                _instance.closeEndMatchModal.AddListener (CloseEndMatchView);

                OnCloseViewCallback = OnCloseView;

                _instance.showMatchModal.Dispatch (TTMatchModal.END_MATCH, match);
            }

            /// <summary>
            /// Removes its listener, runs the stored callback once, then clears it so a later close
            /// signal cannot run it a second time.
            /// </summary>
            static void CloseEndMatchView () {
                _instance.closeEndMatchModal.RemoveListener (CloseEndMatchView);

                if (OnCloseViewCallback != null) OnCloseViewCallback ();
                OnCloseViewCallback = null;
            }
        }
        #endregion

        #region NOTIFICATION
        public static class Notification {
            public static event NativeNotificationHandler OnNativeNotificationClickedEvent;

            public static void ShowView () {
                Debug.Log ("[ Fentaza SDK ] Show Notification View");

                if (!isInitComplete) {
                    Debug.LogWarning ("Init Not Complete, Cancelling");
                    return;
                }

                _instance.showViewSignal.Dispatch (TTViewType.NOTIFICATION);
            }

            /// <summary>
            /// Passes every argument straight to the native notification service.
            /// </summary>
            public static void CreateNativeNotification(int id, string title, string text, Dictionary<string, string> data, bool enableLight, bool enableSound, bool enableVibrate, float delay) {
                _instance.nativeNotification.CreateNotification(id, title, text, data, enableLight, enableSound, enableVibrate, delay);
            }

            public static void CancelScheduledNativeNotification(int id) {
                _instance.nativeNotification.CancelScheduledNotification(id);
            }

            public static void CancelAllScheduledNativeNotification() {
                _instance.nativeNotification.CancelAllScheduledNotification();
            }

            /// <summary>
            /// Called from Init; a click reported by the native service is raised through
            /// OnNativeNotificationClickedEvent with its payload dictionary.
            /// </summary>
            public static void AddListener() {
                _instance.nativeNotification.OnNotificationClicked += OnNotificationClicked;
            }

            public static void RemoveListener() {
                _instance.nativeNotification.OnNotificationClicked -= OnNotificationClicked;
            }

            private static void OnNotificationClicked(Dictionary<string, string> userData) {
                if(OnNativeNotificationClickedEvent != null) {
                    OnNativeNotificationClickedEvent(userData);
                }
            }
        }
        #endregion

        #region REWARD
        public static class Reward {
            /// <summary>
            /// Gated on init, like the leaderboard and notification views.
            /// </summary>
            public static void ShowView () {
                Debug.Log ("[ Fentaza SDK ] Show Reward View");

                if (!isInitComplete) {
                    Debug.LogWarning ("Init Not Complete, Cancelling");
                    return;
                }

                _instance.showViewSignal.Dispatch (TTViewType.REWARD);
            }
        }
        #endregion

        #region SOCIAL
        public static class Social {
            /// <summary>
            /// Each Social method registers a one-shot completion handler before dispatching, so a
            /// completion signalled at any point after dispatch starts is caught. When not logged
            /// in, nothing is registered and the callback is never called.
            /// </summary>
            public static void ShowInviteFriendsView (FentazaSDKDelegate.delegateInviteFriendsComplete onInviteComplete = null) {
                if (!IsLogin) {
                    Debug.LogWarning ("User Not Login, Cancelling");
                    return;
                }

                _instance.sendInviteCompletedSignal.AddOnce (() => {
                    if (onInviteComplete != null) {
                        onInviteComplete ();
                    }
                }
                                  );

                _instance.inviteFriends.Dispatch ();
            }

            public static void ShowPostView (string message, FentazaSDKDelegate.delegateSocialPostComplete onPostComplete = null) {
                if (!IsLogin) {
                    Debug.LogWarning ("User Not Login, Cancelling");
                    return;
                }

				_instance.socialPostCompleteSignal.AddOnce ((bool isSuccess) => {
					if (onPostComplete != null) {
						onPostComplete (isSuccess);
					}
				}
								 );

				_instance.socialPostSignal.Dispatch (message);
            }

            public static void PostScreenshot (string message, FentazaSDKDelegate.delegateSocialPostScreenshotComplete onPostComplete = null) {
                if (!IsLogin) {
                    Debug.LogWarning ("User Not Login, Cancelling");
                    return;
                }

                _instance.socialPostScreenshotCompletedSignal.AddOnce ((bool isSuccess) => {
                    if (onPostComplete != null) {
                        onPostComplete (isSuccess);
                    }
                }
                                 );

                _instance.socialPostScreenshotSignal.Dispatch (message);
            }

            /// <summary>
            /// This overload dispatches the texture on the texture signal, and the URL overload
            /// below wraps its message and URL in a TTShareImageURLModel. Both wait on the same
            /// image-completed signal.
            /// </summary>
            public static void PostImage (Texture2D image, string message, FentazaSDKDelegate.delegateSocialPostImageComplete onPostComplete = null) {
                if (!IsLogin) {
                    Debug.LogWarning ("User Not Login, Cancelling");
                    return;
                }

                _instance.socialPostImageCompletedSignal.AddOnce ((bool isSuccess) => {
                    if (onPostComplete != null) {
                        onPostComplete (isSuccess);
                    }
                }
                                 );

                _instance.socialPostImageTextureSignal.Dispatch (image, message);
            }

            /// <summary>
            /// The argument order differs from the texture overload: the message comes first and
            /// the image URL second.
            /// </summary>
            public static void PostImage (string message, string imageURL, FentazaSDKDelegate.delegateSocialPostImageComplete onPostComplete = null) {
                if (!IsLogin) {
                    Debug.LogWarning ("User Not Login, Cancelling");
                    return;
                }

                _instance.socialPostImageCompletedSignal.AddOnce ((bool isSuccess) => {
                    if (onPostComplete != null) {
                        onPostComplete (isSuccess);
                    }
                }
                                 );

                _instance.socialPostImageSignal.Dispatch (new TTShareImageURLModel (message, imageURL));
            }
        }
		#endregion

        #region CLOUD SAVE
        public static class CloudSave {
            public static void UploadSave (string fileName, string file, FentazaSDKDelegate.delegateUploadSaveFileComplete callback) {
                if (!IsLogin) {
                    Debug.LogWarning ("User Not Login, Cancelling");
                    return;
                }

                // The text is encoded as UTF-8, so the byte count can exceed the character count;
                // for example, "é" becomes 2 bytes.
                byte[] bytes = System.Text.Encoding.UTF8.GetBytes (file);

                _instance.uploadSave.Dispatch (fileName, bytes, (bool isUploadSuccess) => {
                    if (callback != null) {
                        callback (isUploadSuccess);
                    }
                }
                                );
            }

            /// <summary>
            /// When not logged in, it returns without calling back; otherwise the callback receives
            /// the text the download signal reports.
            /// </summary>
            public static void DonwloadSave (string fileName, FentazaSDKDelegate.delegateDownloadSaveFileComplete callback) {
                if (!IsLogin) {
                    Debug.LogWarning ("User Not Login, Cancelling");
                    return;
                }

                _instance.downloadSave.Dispatch (fileName, (string downloadedText) => {
                    if (callback != null) {
                        callback (downloadedText);
                    }
                }
                                  );
            }

            /// <summary>
            /// When not logged in, it returns without calling back; otherwise the callback receives
            /// the delete result from the signal.
            /// </summary>
            public static void DeleteSave (string fileName, FentazaSDKDelegate.delegateDeleteSaveFileComplete callback) {
                if (!IsLogin) {
                    Debug.LogWarning ("User Not Login, Cancelling");
                    return;
                }

                _instance.deleteSave.Dispatch (fileName, (bool isDeleteSuccess) => {
                    if (callback != null) {
                        callback (isDeleteSuccess);
                    }
                }
                                );
            }

            #endregion
        }

        
    }
}
