/*
 * Leaderboard screen view that forwards UI component events as StrangeIoC signals for
 * TTLeaderboardMediator. These cover back, the scope toolbar, the time dropdown, the retry button,
 * the scroll refresh trigger, and row and champion taps. It also exposes setters that the mediator
 * uses to show loading, failure, results and the reset countdown. Component handlers are attached
 * on enable and detached on disable, so each one is attached once while the view is active.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Fentaza.Framework
{
    public class TTLeaderboardView : View
	{
		public UINavigationHeader navigationHeader;
		public UIToolbar scopeToolbar;
		public UIDropdown timeFrameDropdown;
		public UILeaderboardScrollView scrollView;
		public GameObject loading;
		public Button retry;
		public ScrollPositionRefreshTrigger scrollTrigger;
		public UILeaderboardChampionHeader championHeader;
		public UIResetHeader resetHeader;

		public Signal<string> OnToolbarScopeSelected = new Signal<string>();
		public Signal<string> OnToolbarTimeSelected = new Signal<string>();
		public Signal OnBackButtonClicked = new Signal();
		public Signal OnRetryClick = new Signal();
		public Signal<UILeaderboardItemModel> OnLeaderboardItemSelected = new Signal<UILeaderboardItemModel>();

		void OnEnable() {
			navigationHeader.OnBackButtonClick += OnBackButton;
			scopeToolbar.OnToolbarButtonSelectedName += OnScopeToolbarSelected;
			timeFrameDropdown.onValueChangedEvent += OnTimeToolbarValueChanged;
			retry.onClick.AddListener(OnRetry);
			// Pulling the scroll refresh trigger is handled exactly like pressing retry.
			scrollTrigger.OnTrigger += OnRetry;
			scrollView.OnLeaderboardItemClick += OnLeaderboardItemClick;
			// Champion header taps reuse the row handler, so both reach the mediator as an item
			// selection.
			championHeader.OnHeaderPressed += OnLeaderboardItemClick;
		}

		void OnDisable() {
			navigationHeader.OnBackButtonClick -= OnBackButton;
			scopeToolbar.OnToolbarButtonSelectedName -= OnScopeToolbarSelected;
			timeFrameDropdown.onValueChangedEvent -= OnTimeToolbarValueChanged;
			retry.onClick.RemoveListener(OnRetry);
			scrollTrigger.OnTrigger -= OnRetry;
			scrollView.OnLeaderboardItemClick -= OnLeaderboardItemClick;
			championHeader.OnHeaderPressed -= OnLeaderboardItemClick;
		}

		void OnLeaderboardItemClick(UILeaderboardItemModel itemModel)
		{
			OnLeaderboardItemSelected.Dispatch(itemModel);
		}

		void OnBackButton() {
			OnBackButtonClicked.Dispatch();
		}

		void OnScopeToolbarSelected(string toolbarButtonName) {
			OnToolbarScopeSelected.Dispatch(toolbarButtonName);
		}

		void OnTimeToolbarValueChanged(string timeFrameValue) {
			OnToolbarTimeSelected.Dispatch(timeFrameValue);
		}

		void OnRetry() {
			OnRetryClick.Dispatch();
		}

		/// <summary>
		/// The first item is also rendered as the champion, but the full list, first item included,
		/// still goes to the scroll view. An empty list leaves the champion header as it was last
		/// cleared.
		/// </summary>
		public void Refresh(List<UILeaderboardItemModel> leaderboardItems, bool isMatchmakingEnable, string leaderboardTitle) {
			if (leaderboardItems.Count >= 1)
			{
				championHeader.Render (leaderboardItems [0], isMatchmakingEnable);
			}
			scrollView.RefreshScrollViewContent(leaderboardItems);
			navigationHeader.SetTitle (leaderboardTitle);
		}

		/// <summary>
		/// Both true and false clear the list and champion header, so previous results are wiped
		/// whenever loading starts or ends; Refresh fills the content again.
		/// </summary>
		public bool IsLoading { set {
				loading.SetActive (value);
				scrollView.ClearItems ();
				championHeader.Clear();
			} }

		/// <summary>
		/// Toggles the retry button's visibility.
		/// </summary>
		public bool IsFailRequest {
			set {
				retry.gameObject.SetActive (value); 
			}
		}

		public void RenderResetTime (TimeSpan timeSpan)
		{
			resetHeader.Render (timeSpan);
		}
	}
}
