/*
 * Fills a scroll view's Content child with leaderboard rows, choosing a pooled prefab for each
 * item category. RefreshScrollViewContent recycles the current rows and spawns new ones through
 * AddLeaderboardItem. That method subscribes to each row's click and hands the row its model;
 * SetPosition then parents and shows it. Row clicks are forwarded as OnLeaderboardItemClick with
 * the row's model, and disabling the view recycles every row.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using strange.extensions.mediation.impl;

namespace Fentaza.Framework
{
	public class UILeaderboardScrollView : View 
	{
		// Prefabs
		public UILeaderboardItem scorePrefab;
		public UILeaderboardItem openForChallengePrefab;
		public UILeaderboardItem playMatchPrefab;
		public UILeaderboardItem waitingMatchPrefab;
		public UILeaderboardItem endMatchPrefab;
		public UILeaderboardItem archiveMatchPrefab;

		/// <summary>
		/// Found by name in Awake; a missing "Content" child makes Awake throw.
		/// </summary>
		private RectTransform contentView;

		/// <summary>
		/// Rows currently shown, tracked so ClearItems can unsubscribe and recycle them.
		/// </summary>
		private List<UILeaderboardItem> leaderboardItems = new List<UILeaderboardItem>();

		/// <summary>
		/// Set by StrangeIoC injection.
		/// </summary>
		[Inject]
		public ITTLocalization localization{
			get;
			set;
		}

		public event Action<UILeaderboardItemModel> OnLeaderboardItemClick;

		protected override void Awake ()
		{
			// Keeps the StrangeIoC View setup that the base Awake performs.
			base.Awake ();

			contentView = transform.Find("Content").GetComponent<RectTransform>();
			Init();
		}

		void Init()
		{
			scorePrefab.CreatePool<UILeaderboardItem>();
			openForChallengePrefab.CreatePool<UILeaderboardItem>();
			playMatchPrefab.CreatePool<UILeaderboardItem>();
			waitingMatchPrefab.CreatePool<UILeaderboardItem>();
			endMatchPrefab.CreatePool<UILeaderboardItem>();
			archiveMatchPrefab.CreatePool<UILeaderboardItem>();

			// Templates are hidden so only spawned copies appear in the list.
			scorePrefab.gameObject.SetActive(false);
			openForChallengePrefab.gameObject.SetActive(false);
			playMatchPrefab.gameObject.SetActive(false);
			waitingMatchPrefab.gameObject.SetActive(false);
			endMatchPrefab.gameObject.SetActive(false);
			archiveMatchPrefab.gameObject.SetActive(false);
		}
		void OnDisable()
		{
			// Returns every row to its pool whenever the view is hidden.
			ClearItems();
		}

		// High level use only
		public void RefreshScrollViewContent(List<UILeaderboardItemModel> leaderboardItemModels)
		{
			ClearItems();

			// Populate Scroll View with Leaderboard Items
			for(int i = 1; i < leaderboardItemModels.Count; i++)
			{
				UILeaderboardItem item = AddLeaderboardItem(leaderboardItemModels[i]);
				SetPosition(item, i);
			}
		}
			
		private void SetPosition(UILeaderboardItem leaderboardItem, int index)
		{
			RectTransform myRectTransform = leaderboardItem.GetComponent<RectTransform>();
			myRectTransform.SetParent(contentView);
			// SetParent keeps world scale by default, so the local scale is reset to one before
			// the row is shown under Content.
			myRectTransform.localScale = Vector3.one;
			myRectTransform.gameObject.SetActive(true);
		}

		// Object Data/State Managing
		public void ClearItems()
		{
			for(int i = 0; i < leaderboardItems.Count; i++)
			{
				// Unsubscribing keeps a recycled row from calling back into this view when it is
				// reused.
				leaderboardItems[i].Recycle<UILeaderboardItem>();
				leaderboardItems[i].OnLeaderboardItemClick -= OnItemClick;
			}

			leaderboardItems.Clear();
		}

		private UILeaderboardItem AddLeaderboardItem(UILeaderboardItemModel itemModel)
		{
			Debug.Log (itemModel);
			UILeaderboardItem leaderboardItemObj;

			// Each match category has its own prefab; any other category uses scorePrefab.
			switch(itemModel.Category)
			{
			case TTUILeaderboardItemCategory.MatchOpenForChallenge:
				leaderboardItemObj = AddOpenForChallenge();
				break;
			case TTUILeaderboardItemCategory.MatchCreated:
				leaderboardItemObj = AddPlayMatch();
				break;
			case TTUILeaderboardItemCategory.MatchSent:
				leaderboardItemObj = AddWaitingMatch();
				break;
			case TTUILeaderboardItemCategory.MatchEnded:
				leaderboardItemObj = AddEndMatch(itemModel);
				break;
			case TTUILeaderboardItemCategory.MatchReadyToArchive:
				leaderboardItemObj = AddArchiveMatch(itemModel);
				break;
			default:
				leaderboardItemObj = AddScore();
				break;
			}

			leaderboardItemObj.OnLeaderboardItemClick += OnItemClick;
			leaderboardItemObj.SetData(itemModel);

			leaderboardItems.Add(leaderboardItemObj);

			return leaderboardItemObj;
		}

		private UILeaderboardItem AddScore()
		{
			// Instantiate main transform template
			UILeaderboardItem leaderboardItemObj = scorePrefab.Spawn<UILeaderboardItem>();

			return leaderboardItemObj;
		}

		private UILeaderboardItem AddOpenForChallenge()
		{
			// Instantiate main transform template
			UILeaderboardItem leaderboardItemObj = openForChallengePrefab.Spawn<UILeaderboardItem>();

			return leaderboardItemObj;
		}

		private UILeaderboardItem AddPlayMatch()
		{
			// Instantiate main transform template
			UILeaderboardItem leaderboardItemObj = playMatchPrefab.Spawn<UILeaderboardItem>();

			return leaderboardItemObj;
		}

		private UILeaderboardItem AddWaitingMatch()
		{
			// Instantiate main transform template
			UILeaderboardItem leaderboardItemObj = waitingMatchPrefab.Spawn<UILeaderboardItem>();

			return leaderboardItemObj;
		}

		private UILeaderboardItem AddEndMatch(UILeaderboardItemModel itemModel)
		{
			// Instantiate main transform template
			UILeaderboardItem leaderboardItemObj = endMatchPrefab.Spawn<UILeaderboardItem>();
			var itemInfo = leaderboardItemObj.GetComponent<UILeaderboardItemInfo>();

			// Ended matches get a win or lose icon from the winner string, and any other winner
			// value calls neither. The prefab needs a UILeaderboardItemInfo component for these
			// calls.
			switch(itemModel.MatchModel.Winner)
			{
			case "attacker":
				itemInfo.SetWinIcon();
				break;
			case "defender":
				itemInfo.SetLoseIcon();
				break;
			}

			return leaderboardItemObj;
		}

		private UILeaderboardItem AddArchiveMatch(UILeaderboardItemModel itemModel)
		{
			// Instantiate main transform template
			UILeaderboardItem leaderboardItemObj = archiveMatchPrefab.Spawn<UILeaderboardItem>();
			var itemInfo = leaderboardItemObj.GetComponent<UILeaderboardItemInfo>();

			// Same winner-to-icon choice as AddEndMatch, applied to the archive prefab.
			switch(itemModel.MatchModel.Winner)
			{
			case "attacker":
				itemInfo.SetWinIcon();
				break;
			case "defender":
				itemInfo.SetLoseIcon();
				break;
			}

			return leaderboardItemObj;
		}

		private void OnItemClick (UILeaderboardItemModel itemModel)
		{
			// Forwards only the model; with no subscriber the click is dropped.
			if(OnLeaderboardItemClick != null)
				OnLeaderboardItemClick(itemModel);
		}
	}
}
