/*
 * Holds the reward data that the reward commands share: a reward list and a transaction list
 * rebuilt from JSON arrays, plus settable selections for the current reward, transaction, survey
 * action and address. Both lists stay null until their Create method first runs.
 */
using System.Collections.Generic;
using strange.extensions.injector.api;
using LitJson;
using Core.Utilities;

namespace Fentaza.Framework
{
	public class TTRewardRepositoryModel : ITTRewardRepositoryModel
	{
		#region Vars
		private List<TTRewardItemModel> _rewardList;
		private List<TTRewardTransactionModel> _rewardTransactionList;
		#endregion

		public TTRewardRepositoryModel ()
		{
		}

		public List<TTRewardItemModel> RewardList {
			get {
				return _rewardList;
			}
		}

		public List<TTRewardTransactionModel> RewardTransactionList {
			get {
				return _rewardTransactionList;
			}
		}



		public TTRewardItemModel SelectedRewardItem {
			get;
			set;
		}

		public TTRewardTransactionModel SelectedRewardTransactionItem {
			get;
			set;
		}

		public TTSurveyAction SurveyAction {
			get;
			set;
		}

		public TTAddressModel SelectedAddress {
			get;
			set;
		}
		#region Public Method
		public void CreateRewardList (JsonData jsonData)
		{
			// The new list is assigned before parsing starts, so if an item throws partway, the
			// repository keeps a partial list and the earlier list is gone.
			_rewardList = new List<TTRewardItemModel> ();
			for (int i = 0; i < jsonData.Count; i++) {
				TTRewardItemModel tempRewardItemModel = new TTRewardItemModel (jsonData [i]);
				_rewardList.Add (tempRewardItemModel);
			}
		}

		public void CreateRewardTransactionList (JsonData jsonData)
		{
			_rewardTransactionList = new List<TTRewardTransactionModel> ();
			for(int i = 0; i < jsonData.Count; i++)
			{
				TTRewardTransactionModel tempRewardTransactionItemModel = new TTRewardTransactionModel(jsonData [i]);
				_rewardTransactionList.Add (tempRewardTransactionItemModel);
			}
		}


		#endregion
		#region Private Method
		#endregion
	}
}
