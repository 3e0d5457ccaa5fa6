/*
 * Fills the StrangeIoC binders for the whole SDK. mapBindings runs the injection, listened-signal,
 * command, reward-command and mediator mappings in that order, and Launch then starts the start-up
 * chain. Most services and models are bound as singletons, so every command and mediator that
 * injects one shares its state, such as the authentication token and the player profile;
 * ITTRestService is the exception. Interfaces with several implementations are bound under
 * provider names. MapRewardCommands and MapMediators are virtual, so a subclass context can change
 * only those mappings. InitIAPCommand is the start-up step that initialises in-app purchases.
 */
using UnityEngine;
using strange.extensions.context.impl;
using strange.extensions.command.impl;

namespace Fentaza.Framework
{
    /// <summary>
    /// The SDK's StrangeIoC context: services and models to their classes, signals to their
    /// command chains, views to their mediators. Launch dispatches StartSignal.
    /// </summary>
    public class FentazaContext : MVCSContext
    {
        /// <summary>
        /// The MonoBehaviour passed in is handed to MVCSContext as the context view.
        /// </summary>
        public FentazaContext(MonoBehaviour view) : base(view)
        {
        }

        protected override void mapBindings()
        {
            MapInjections();
            MapListenedSignals();
            MapCommands();
            // Kept apart from MapCommands and virtual, so an override swaps only these four
            // bindings and leaves the rest alone.
            MapRewardCommands();
            MapMediators();
        }

        public override void Launch()
        {
            // The StartSignal instance comes from the injection binder. Dispatching it runs the
            // start sequence bound in MapCommands, which is marked Once.
            injectionBinder.GetInstance<StartSignal>().Dispatch();
        }

        void MapInjections()
        {
            // ToSingleton gives one shared instance per interface. The token that login fills is
            // therefore the same one AddressRequest reads through the address commands' injected
            // IAuthenticationToken.
            injectionBinder.Bind<IFentazaSDKConfig>().To<FentazaSDKConfig>().ToSingleton();
            injectionBinder.Bind<IAuthenticationToken>().To<AuthenticationToken>().ToSingleton();
            injectionBinder.Bind<ITTPlayerProfile>().To<TTPlayerProfile>().ToSingleton();
            // TTLocalization and RoutineRunner carry [Implements]; they are bound here instead of
            // by a namespace scan.
            injectionBinder.Bind<ITTLocalization>().To<TTLocalization>().ToSingleton();
            injectionBinder.Bind<IRoutineRunner>().To<RoutineRunner>().ToSingleton();
            // TTBestHTTPRestService holds one request at a time: a new one per GetInstance.
            injectionBinder.Bind<ITTRestService>().To<TTBestHTTPRestService>();

            // The three ad services share IAdsService and differ only by AdsProvider name, so only
            // an injection that gives the name finds one.
            injectionBinder.Bind<IAdsService>().To<GoogleMobileAdsService>().ToSingleton().ToName(AdsProvider.GoogleMobileAds);
            injectionBinder.Bind<IAdsService>().To<ChartboostAdsService>().ToSingleton().ToName(AdsProvider.Chartboost);
            injectionBinder.Bind<IAdsService>().To<UnityAdsService>().ToSingleton().ToName(AdsProvider.UnityAds);
            // Analytics works the same way, keyed by AnalyticsProvider.
            injectionBinder.Bind<IAnalyticsService>().To<AmazonMobileAnalyticsService>().ToSingleton().ToName(AnalyticsProvider.Amazon);
            injectionBinder.Bind<IAnalyticsService>().To<UnityAnalyticsService>().ToSingleton().ToName(AnalyticsProvider.Unity);
            injectionBinder.Bind<IIAPService>().To<UnibillService>().ToSingleton();
            injectionBinder.Bind<IAppTrackingAttributionService>().To<AppsFlyerService>().ToSingleton();
            injectionBinder.Bind<ISocialModel>().To<FacebookSocialModel>().ToSingleton();
            injectionBinder.Bind<ISocialService>().To<FacebookSocialService>().ToSingleton();
            injectionBinder.Bind<ITTNativeNotification>().To<TTNativeNotification>().ToSingleton();
            // Must stay a singleton: AmazonPushNotificationService keeps the endpoint ARN between
            // Register and Unregister, and a fresh instance would have nothing to delete.
            injectionBinder.Bind<IPushNotificationService>().To<AmazonPushNotificationService>().ToSingleton();

            injectionBinder.Bind<ITTLeaderboardRepositoryModel>().To<TTLeaderboardRepositoryModel>().ToSingleton();
            injectionBinder.Bind<ITTRewardRepositoryModel>().To<TTRewardRepositoryModel>().ToSingleton();
            injectionBinder.Bind<ITTNotificationRepositoryModel>().To<TTNotificationRepositoryModel>().ToSingleton();
            injectionBinder.Bind<ITTMatchmakingRepositoryModel>().To<TTMatchmakingRepositoryModel>().ToSingleton();
            injectionBinder.Bind<ITTItemRequestRepositoryModel>().To<TTItemRequestRepositoryModel>().ToSingleton();
            injectionBinder.Bind<ITTPlayerFriends>().To<TTPlayerFriends>().ToSingleton();
            // Concrete classes bound to themselves as singletons, so each injection of
            // TTSocialProfile, TTUserLoginModel or PushNotificationModel yields the same object.
            injectionBinder.Bind<TTSocialProfile>().ToSingleton();
            injectionBinder.Bind<TTUserLoginModel>().ToSingleton();
            injectionBinder.Bind<PushNotificationModel>().ToSingleton();
            // ITTNavigationController is bound by StartCommand.
        }

        /// <summary>
        /// Signals that are only listened to: one shared instance each.
        /// </summary>
        void MapListenedSignals()
        {
            injectionBinder.Bind<LoginSuccessSignal>().ToSingleton();
            injectionBinder.Bind<UnlinkSuccessSignal>().ToSingleton();
            injectionBinder.Bind<UnlinkFailSignal>().ToSingleton();
            // FacebookSocialService dispatches its login result on these two. A listener injected
            // elsewhere hears that dispatch only because both sides resolve this one shared
            // instance.
            injectionBinder.Bind<SocialLoginSuccessSignal>().ToSingleton();
            injectionBinder.Bind<SocialLoginFailSignal>().ToSingleton();
            injectionBinder.Bind<LeaderboardInfoRequestSuccessSignal>().ToSingleton();
            injectionBinder.Bind<LeaderboardInfoRequestFailSignal>().ToSingleton();
            injectionBinder.Bind<GetScoreSuccessSignal>().ToSingleton();
            injectionBinder.Bind<GetScoreFailSignal>().ToSingleton();
            injectionBinder.Bind<GetLeaderboardSuccessSignal>().ToSingleton();
            injectionBinder.Bind<GetLeaderboardFailSignal>().ToSingleton();
            injectionBinder.Bind<RequestMatchNotifSuccessSignal>().ToSingleton();
            injectionBinder.Bind<RequestMatchNotifFailSignal>().ToSingleton();
            injectionBinder.Bind<RefreshLeaderboardSignal>().ToSingleton();
            injectionBinder.Bind<EndMatchmakingClosedSignal>().ToSingleton();
            injectionBinder.Bind<GetPlayerCreditSuccesSignal>().ToSingleton();
            injectionBinder.Bind<NotificationUpdatedSignal>().ToSingleton();
            injectionBinder.Bind<SendInviteCompletedSignal>().ToSingleton();
            injectionBinder.Bind<SocialPostCompletedSignal>().ToSingleton();
            injectionBinder.Bind<SocialPostScreenshotCompletedSignal>().ToSingleton();
            injectionBinder.Bind<SocialPostImageCompletedSignal>().ToSingleton();
        }

        /// <summary>
        /// In an InSequence chain, each command starts only when the previous one has finished; a
        /// retained command finishes on Release, and a Fail stops the remaining commands. Chains
        /// without InSequence start all their commands on the same dispatch. Once removes the start
        /// binding after its first dispatch, so start-up cannot run twice.
        /// </summary>
        void MapCommands()
        {
            // Start: the services FentazaSDK subscribes to are initialised before StartCommand adds
            // it; social init comes before the auto-login checks, whose Fail ends the sequence.
            commandBinder.Bind<StartSignal>()
                .To<InitAnalyticsCommand>()
                .To<InitAdsCommand>()
                .To<InitAppTrackingAttributionCommand>()
                .To<InitIAPCommand>()
                .To<StartCommand>()
                .To<InitSocialCommand>()
                .To<CheckAutoLoginCommand>()
                .To<CheckDeviceTokenCommand>()
                .To<RequestPlayerProfileCommand>()
                .To<AutoLoginCompletedCommand>()
                .InSequence().Once();

            // Views, modals and pop-ups
            commandBinder.Bind<ShowViewSignal>().To<ShowViewCommand>();
            commandBinder.Bind<ShowLoginModalSignal>().To<ShowLoginModalCommand>();
            commandBinder.Bind<ShowMatchModalSignal>().To<ShowMatchModalCommand>();
            commandBinder.Bind<HideModalSignal>().To<HideFentazaModalCommand>();
            commandBinder.Bind<HideFentazaViewSignal>().To<HideFentazaViewCommand>();
            commandBinder.Bind<ShowLoadingSignal>().To<ShowLoadingCommand>();
            commandBinder.Bind<HideLoadingSignal>().To<HideLoadingCommand>();
            commandBinder.Bind<ShowAlertSignal>().To<ShowAlertCommand>();
            commandBinder.Bind<ShowToastSignal>().To<ShowToastCommand>();
            commandBinder.Bind<DestroyViewsAndModalsSignal>().To<DestroyViewsAndModalsCommand>();

            // Authentication. StartLoginCommand shows the loading pop-up that
            // ObtainMembershipCommand hides.
            commandBinder.Bind<SocialLoginSignal>().To<SocialLoginCommand>().To<StartLoginCommand>().To<ObtainMembershipCommand>().InSequence();
            // Once a membership exists, the player profile request completes before the login
            // success modal is shown.
            commandBinder.Bind<MembershipAvailableSignal>().To<RequestPlayerProfileCommand>().To<ShowLoginSuccessModalCommand>().InSequence();
            commandBinder.Bind<MembershipNotFoundSignal>().To<ShowInsertEmailModalCommand>();
            commandBinder.Bind<CheckUserMailSignal>().To<CheckUserMailCommand>();
            commandBinder.Bind<UserRegisteredSignal>().To<ShowLoginFentazaModalCommand>();
            commandBinder.Bind<UserNotFoundSignal>().To<ShowSignUpFentazaModalCommand>();
            // Email and password login: loading pop-up, platform login, profile request and
            // success modal, in that order; a Fail in the login step stops the chain before the
            // profile is requested.
            commandBinder.Bind<LoginSignal>().To<StartLoginCommand>().To<LoginPlatformCommand>().To<RequestPlayerProfileCommand>().To<ShowLoginSuccessModalCommand>().InSequence();
            commandBinder.Bind<LoginFailSignal>().To<LoginFailCommand>();
            commandBinder.Bind<LoginCompleteOKSignal>().To<LoginCompletedCommand>();
            // Sign-up also ends in ObtainMembershipCommand, so a new account passes through the
            // same membership step as a social login.
            commandBinder.Bind<SignUpSignal>().To<StartSignUpCommand>().To<RegisterSocialCommand>().To<ObtainMembershipCommand>().InSequence();
            commandBinder.Bind<SignUpFailSignal>().To<SignUpFailCommand>();
            commandBinder.Bind<RequestPasswordResetCodeSignal>().To<StartRequestResetCodeCommand>().To<RequestResetCodeCommand>().To<RequestResetCodeCompleteCommand>().InSequence();
            commandBinder.Bind<RequestResetCodeFailSignal>().To<RequestResetCodeFailCommand>();
            // A completed reset logs the player in, ending with the same profile request and
            // success modal as LoginSignal.
            commandBinder.Bind<ResetPasswordSignal>().To<StartResetPasswordCommand>().To<ResetPasswordCommand>().To<RequestPlayerProfileCommand>().To<ShowLoginSuccessModalCommand>().InSequence();
            // This path skips StartSignUpCommand and goes straight to registration and membership.
            commandBinder.Bind<ResetPasswordRegisterSignal>().To<RegisterSocialCommand>().To<ObtainMembershipCommand>().InSequence();
            commandBinder.Bind<ResetPasswordFailSignal>().To<ResetPasswordFailCommand>();
            // Cancelling runs three steps in order; the view is hidden last, and only if neither
            // earlier command fails.
            commandBinder.Bind<CancelLoginSignal>().To<HideFentazaModalCommand>().To<CheckCancelLoginActiveViewCommand>().To<HideFentazaViewCommand>().InSequence();
            // Without InSequence, both logout commands start on the same dispatch, and neither
            // waits for the other to finish.
            commandBinder.Bind<LogoutSignal>().To<LogoutPlatformCommand>().To<SocialLogoutCommand>();
            commandBinder.Bind<UnlinkFacebookSignal>().To<UnlinkFacebookCommand>();

            // Leaderboard and matchmaking
            commandBinder.Bind<GetLeaderboardInfoSignal>().To<RequestLeaderboardInfoCommand>();
            commandBinder.Bind<GetGlobalScoresSignal>().To<RequestGlobalScoresCommand>();
            // Friends are loaded before the social scores request runs.
            commandBinder.Bind<GetSocialScoresSignal>().To<RequestPlayerFriendsCommand>().To<RequestSocialScoresCommand>().InSequence();
            commandBinder.Bind<GetGlobalLeaderboardSignal>().To<RequestLeaderboardInfoCommand>().To<RequestGlobalScoresCommand>().To<RequestGlobalLeaderboardCompleteCommand>().InSequence();
            // Four requests run one after another, match notifications included, before the
            // completion command; any one that fails stops the rest.
            commandBinder.Bind<GetSocialLeaderboardSignal>().To<RequestLeaderboardInfoCommand>().To<RequestPlayerFriendsCommand>().To<RequestSocialScoresCommand>().To<RequestMatchNotificationCommand>().To<RequestSocialLeaderboardCompleteCommand>().InSequence();
            commandBinder.Bind<SubmitScoreSignal>().To<SubmitScoreCommand>();
            commandBinder.Bind<RequestMatchNotificationSignal>().To<RequestMatchNotificationCommand>();
            commandBinder.Bind<CreateMatchSignal>().To<CreateNewMatchCommand>();
            commandBinder.Bind<CancelMatchSignal>().To<CancelMatchCommand>();
            commandBinder.Bind<ArchiveMatchSignal>().To<ArchiveMatchCommand>();
            commandBinder.Bind<SubmitMatchSignal>().To<SubmitMatchCommand>();
            commandBinder.Bind<PlayMatchSignal>().To<PlayMatchCommand>();

            // Achievements: the login check's Fail stops the trigger; a granted one reads the credits again.
            commandBinder.Bind<TriggerAchievementSignal>().To<CheckAchievementLoginConditionCommand>().To<TriggerAchievementCommand>().To<RequestPlayerProfileCommand>().InSequence();
            // Opens a view, waits for the user's login, then triggers the achievement; as long as
            // the wait has not finished, the trigger does not run.
            commandBinder.Bind<GotoRewardThenTriggerAchievementSignal>().To<ShowViewCommand>().To<WaitForUserLoginSuccessCommand>().To<TriggerFentazaSDKAchievementCommand>().InSequence();

            // Cloud save and push
            commandBinder.Bind<UploadSaveSignal>().To<UploadSaveCommand>();
            commandBinder.Bind<DownloadSaveSignal>().To<DownloadSaveCommand>();
            commandBinder.Bind<DeleteSaveSignal>().To<DeleteSaveCommand>();
            commandBinder.Bind<RegisterPushNotificationSignal>().To<RegisterDeviceToAmazonPushCommand>();
            commandBinder.Bind<UnregisterPushNotificationSignal>().To<UnregisterDeviceFromAmazonPushCommand>();

            // Server time, sessions, gifting, social sharing, crash reporting, addresses, notifications
            commandBinder.Bind<GetUTCTimeSignal>().To<GetServerTimeCommand>();
            commandBinder.Bind<StartSessionSignal>().To<StartGameSessionCommand>();
            commandBinder.Bind<EndSessionSignal>().To<EndGameSessionCommand>();
            commandBinder.Bind<GiveItemsSignal>().To<GiftItemsCommand>();
            // Giving and asking for items share GiftItemsCommand, so a change to it affects both
            // signals.
            commandBinder.Bind<AskForItemsSignal>().To<GiftItemsCommand>();
            commandBinder.Bind<SendInviteSignal>().To<SendInviteCommand>();
            commandBinder.Bind<SocialPostSignal>().To<SocialPostCommand>();
            commandBinder.Bind<SocialPostScreenshotSignal>().To<SocialPostScreenshotCommand>();
            commandBinder.Bind<SocialPostImageSignal>().To<SocialPostImageCommand>();
            commandBinder.Bind<SocialPostImageTextureSignal>().To<SocialPostImageTextureCommand>();
            commandBinder.Bind<ForceAppCrashSignal>().To<ForceAppCrashCommand>();
            commandBinder.Bind<ShowFeedbackFormSignal>().To<ShowFeedbackFormCommand>();
            // Each address signal runs its command alone, so the command's callback is the only
            // report of how the request ended.
            commandBinder.Bind<GetAddressListSignal>().To<GetAddressListCommand>();
            commandBinder.Bind<CreateAddressSignal>().To<CreateAddressCommand>();
            commandBinder.Bind<UpdateAddressSignal>().To<UpdateAddressCommand>();
            commandBinder.Bind<DeleteAddressSignal>().To<DeleteAddressCommand>();
            // Notification items are generated only after match notifications, reward transactions
            // and item requests have all loaded, in that order.
            commandBinder.Bind<RequestNotificationSignal>().To<RequestMatchNotificationCommand>().To<RequestRewardTransactionListCommand>().To<RequestItemRequestListCommand>().To<GenerateNotificationItemsCommand>().InSequence();
            // After an item request is fulfilled, the notification items are generated again from
            // the changed data.
            commandBinder.Bind<FulfillNotificationRequestSignal>().To<FulfillItemRequestCommand>().To<GenerateNotificationItemsCommand>().InSequence();
        }

        /// <summary>
        /// The reward signals; the reward test context binds the mock commands instead.
        /// </summary>
        protected virtual void MapRewardCommands()
        {
            commandBinder.Bind<GetRewardListSignal>().To<RequestRewardListCommand>();
            commandBinder.Bind<GetRewardTransactionListSignal>().To<RequestRewardTransactionListCommand>();
            commandBinder.Bind<RedeemRewardSignal>().To<PostRedeemRewardCommand>();
            commandBinder.Bind<ClaimRewardSignal>().To<PostClaimRewardCommand>();
        }

        /// <summary>
        /// Each view type gets its mediator when such a view registers with the context; the method
        /// is virtual, so a subclass can replace these mappings.
        /// </summary>
        protected virtual void MapMediators()
        {
            mediationBinder.Bind<TTLeaderboardView>().To<TTLeaderboardMediator>();
            mediationBinder.Bind<TTNotificationView>().To<TTNotificationMediator>();
            mediationBinder.Bind<TTRewardView>().To<TTRewardMediator>();
            mediationBinder.Bind<TTRewardCatalogueView>().To<TTRewardCatalogueMediator>();
            mediationBinder.Bind<TTRewardRedeemView>().To<TTRewardRedeemMediator>();
            mediationBinder.Bind<TTRewardSurveyView>().To<TTRewardSurveyMediator>();
            mediationBinder.Bind<TTRewardAddressView>().To<TTRewardAddressMediator>();
            mediationBinder.Bind<TTRewardClaimView>().To<TTRewardClaimMediator>();
            mediationBinder.Bind<TTRewardHistoryView>().To<TTRewardHistoryMediator>();
            mediationBinder.Bind<TTRewardPlayerProfileView>().To<TTRewardPlayerProfileMediator>();
            mediationBinder.Bind<TTSocialLoginView>().To<TTSocialLoginMediator>();
            mediationBinder.Bind<TTCheckUserEmailView>().To<TTCheckUserEmailMediator>();
            mediationBinder.Bind<TTLoginPlatformView>().To<TTLoginPlatformMediator>();
            mediationBinder.Bind<TTSignUpPlatformView>().To<TTSignUpPlatformMediator>();
            mediationBinder.Bind<TTForgotPasswordView>().To<TTForgotPasswordMediator>();
            mediationBinder.Bind<TTResetPasswordView>().To<TTResetPasswordMediator>();
            mediationBinder.Bind<TTLoginSuccessView>().To<TTLoginSuccessMediator>();
            mediationBinder.Bind<TTStartMatchView>().To<TTStartMatchMediator>();
            mediationBinder.Bind<TTMatchSentView>().To<TTMatchSentMediator>();
            mediationBinder.Bind<TTPlayMatchView>().To<TTPlayMatchMediator>();
            mediationBinder.Bind<TTArchiveMatchView>().To<TTArchiveMatchMediator>();
            mediationBinder.Bind<TTEndMatchView>().To<TTEndMatchMediator>();
            mediationBinder.Bind<TTMatchAvatarView>().To<TTMatchAvatarMediator>();
        }
    }

    /// <summary>
    /// Initialises in-app purchases, which no other command does.
    /// </summary>
    public class InitIAPCommand : Command
    {
        [Inject]
        public IIAPService iapService { get; set; }

        /// <summary>
        /// Part of the start sequence before StartCommand. It does not retain itself, so it
        /// finishes when Execute returns and the next start command follows right after Init.
        /// </summary>
        public override void Execute()
        {
            Debug.Log("Initiating IAP System");
            iapService.Init();
        }
    }
}
