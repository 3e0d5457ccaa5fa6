/*
 * Hosts the reward screens as a small state machine. Setting ViewState updates the navigation
 * header, refreshes credits and login state, and tells the content card manager to load the
 * matching card. Navigation arrives from the header's buttons and from the static UIRewardEvents
 * raised by cards and mediators. Each Go method also stores what the back button should do next.
 * Closing and login are dispatched as signals to the reward mediator, which calls Init to reset to
 * the catalogue and RenderHeader when login or credits change.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using System;
using UnityEngine;

namespace Fentaza.Framework
{
    public class TTRewardView : View
    {
        public TTRewardNavigationHeaderView navigationHeader;
        public UIContentCardManager contentCardManager;
        private const bool loggedIn = true;
        private const bool loggedOut = false;

        #region Dependencies
        [Inject]
        public ITTRewardRepositoryModel rewardRepo { get; set; }
        [Inject]
        public IFentazaSDKConfig fentazaSDKconfig { get; set; }
        private bool isLogin
        {
            get
            {
                return fentazaSDKconfig.isLoggedin;
            }
        }
        [Inject]
        public ITTPlayerProfile playerProfile { get; set; }
        #endregion

        private RewardViewState _rewardViewState;
        /// <summary>
        /// The setter does the whole screen switch, so assigning the same state again still reloads
        /// the card and the header.
        /// </summary>
        public RewardViewState ViewState
        {
            get
            {
                return _rewardViewState;
            }
            set
            {
                Debug.Log(string.Format("Change to View State : {0}", value.ToString()));
                _rewardViewState = value;
                navigationHeader.ViewState = _rewardViewState;
                RenderHeader();
                contentCardManager.LoadContentCard(_rewardViewState);
            }
        }

        /// <summary>
        /// The back target, replaced on every move. At top-level screens it is HideView, and at
        /// nested ones it is the parent screen: for example, Survey goes back to Redeem and Redeem
        /// goes back to Catalogue.
        /// </summary>
        private Action OnBackButton;

        public Signal OnLoginClick = new Signal();
        public Signal OnCloseClick = new Signal();

        /// <summary>
        /// The static UIRewardEvents subscriptions are matched in OnDisable, so a disabled view
        /// stops receiving navigation events.
        /// </summary>
        private void OnEnable()
        {
            Awake();
            navigationHeader.OnBackClickedEvent += OnBackButtonClicked;
            navigationHeader.OnCatalogueClickedEvent += GoToCatalogue;
            navigationHeader.OnPlayerProfileClickedEvent += GoToPlayerProfile;
            navigationHeader.OnHistoryClickedEvent += GoToHistory;
            navigationHeader.OnLoginClickedEvent += Login;
            UIRewardEvents.onCatalogueCardClickedEvent += OnCatalogueCardClicked;
            UIRewardEvents.onHistoryCardClickedEvent += OnHistoryCardClicked;
            UIRewardEvents.onLoginCompletedEvent += OnLoginSuccess;
            UIRewardEvents.goToSurveyEvent += GoToSurvey;
            UIRewardEvents.goToClaimEvent += GoToClaim;
            UIRewardEvents.goToAddressEvent += GoToAddress;
        }

        /// <summary>
        /// Resets to the catalogue, with back closing the view. It reads fentazaSDKconfig and
        /// playerProfile, so injection must have happened first.
        /// </summary>
        public void Init()
        {
            navigationHeader.LoginState = isLogin;
            ViewState = RewardViewState.Catalogue;
            OnBackButton = HideView;
        }

        private void OnDisable()
        {
            navigationHeader.OnBackClickedEvent -= OnBackButtonClicked;
            navigationHeader.OnCatalogueClickedEvent -= GoToCatalogue;
            navigationHeader.OnPlayerProfileClickedEvent -= GoToPlayerProfile;
            navigationHeader.OnHistoryClickedEvent -= GoToHistory;
            navigationHeader.OnLoginClickedEvent -= Login;
            UIRewardEvents.onCatalogueCardClickedEvent -= OnCatalogueCardClicked;
            UIRewardEvents.onHistoryCardClickedEvent -= OnHistoryCardClicked;
            UIRewardEvents.onLoginCompletedEvent -= OnLoginSuccess;
            UIRewardEvents.goToSurveyEvent -= GoToSurvey;
            UIRewardEvents.goToClaimEvent -= GoToClaim;
            UIRewardEvents.goToAddressEvent -= GoToAddress;
        }

        /// <summary>
        /// The address step goes back to the catalogue, not to Redeem.
        /// </summary>
        private void GoToAddress()
        {
            ViewState = RewardViewState.Address;
            OnBackButton = GoToCatalogue;
        }

        private void GoToHistory()
        {
            ViewState = RewardViewState.History;
            OnBackButton = HideView;
        }

        private void GoToPlayerProfile()
        {
            ViewState = RewardViewState.PlayerProfile;
            OnBackButton = HideView;
        }

        private void GoToCatalogue()
        {
            ViewState = RewardViewState.Catalogue;
            OnBackButton = HideView;
        }

        private void GoToRedeem()
        {
            ViewState = RewardViewState.Redeem;
            OnBackButton = GoToCatalogue;
        }

        private void GoToSurvey()
        {
            ViewState = RewardViewState.Survey;
            OnBackButton = GoToRedeem;
        }

        /// <summary>
        /// Claim always goes back to History, even when reached from the redeem or survey path.
        /// </summary>
        private void GoToClaim()
        {
            ViewState = RewardViewState.Claim;
            OnBackButton = GoToHistory;
        }

        private void OnBackButtonClicked()
        {
            Debug.Log("Back Button Clicked");
            // Relies on Init or a Go method having set OnBackButton.
            OnBackButton();
        }

        /// <summary>
        /// Stores the clicked card's item in the shared repository before switching, because the
        /// redeem mediator renders from SelectedRewardItem.
        /// </summary>
        private void OnCatalogueCardClicked(UICatalogueCard card)
        {
            rewardRepo.SelectedRewardItem = card.RewardItemModel;
            GoToRedeem();
        }

        private void OnHistoryCardClicked(UIHistoryCard card)
        {
            // Stores the transaction first, because the claim screen reads
            // SelectedRewardTransactionItem.
            rewardRepo.SelectedRewardTransactionItem = card.RewardTransactionModel;
            GoToClaim();
        }

        private void HideView()
        {
            OnCloseClick.Dispatch();
        }
        /// <summary>
        /// Leaves the view state unchanged but points back at the catalogue, then asks the mediator
        /// to open the login modal.
        /// </summary>
        private void Login()
        {
            OnBackButton = GoToCatalogue;
            OnLoginClick.Dispatch();
        }

        /// <summary>
        /// Refreshes only the login state. Credits update through RenderHeader when the mediator
        /// sees a credit change.
        /// </summary>
        private void OnLoginSuccess()
        {
            navigationHeader.LoginState = isLogin;
            Debug.Log("Logged In");
        }

        /// <summary>
        /// Pulls the current credits and login status on each call instead of caching them.
        /// </summary>
        public void RenderHeader()
        {
            navigationHeader.Credits = playerProfile.Credits;
            navigationHeader.LoginState = isLogin;
        }
    }
}
