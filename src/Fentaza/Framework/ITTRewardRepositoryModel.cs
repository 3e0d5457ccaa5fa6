/*
 * Declares reward state: reward and transaction lists built from JSON by the two Create methods,
 * plus a settable selected reward, transaction and address, and a survey action.
 */
using System.Collections.Generic;
using LitJson;

namespace Fentaza.Framework
{
	public interface ITTRewardRepositoryModel
	{
		List<TTRewardItemModel> RewardList { get; }
		List<TTRewardTransactionModel> RewardTransactionList { get; }
		TTRewardItemModel SelectedRewardItem { get; set; }
		TTRewardTransactionModel SelectedRewardTransactionItem { get; set; }
		TTSurveyAction SurveyAction { get; set; }
		TTAddressModel SelectedAddress { get; set; }
		void CreateRewardList(JsonData jsonData);
		void CreateRewardTransactionList(JsonData jsonData);
	}
}
