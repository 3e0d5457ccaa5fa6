using UnityEngine;

namespace Fentaza.Framework
{
	/// <summary>
	/// Shows the reward sub-screen of a RewardViewState and hides the others. The sub-screens stay
	/// alive, so their mediators render again in OnEnable.
	/// </summary>
	public class UIContentCardManager : MonoBehaviour
	{
		public TTRewardCatalogueView catalogueView;
		public TTRewardHistoryView historyView;
		public TTRewardPlayerProfileView playerProfileView;
		public TTRewardRedeemView redeemView;
		public TTRewardSurveyView surveyView;
		public TTRewardClaimView claimView;
		public TTRewardAddressView addressView;

		public void LoadContentCard(RewardViewState state)
		{
			// Hide first, so the shown screen's OnEnable runs after the others' OnDisable.
			SetShown(catalogueView, state == RewardViewState.Catalogue);
			SetShown(historyView, state == RewardViewState.History);
			SetShown(playerProfileView, state == RewardViewState.PlayerProfile);
			SetShown(redeemView, state == RewardViewState.Redeem);
			SetShown(surveyView, state == RewardViewState.Survey);
			SetShown(claimView, state == RewardViewState.Claim);
			SetShown(addressView, state == RewardViewState.Address);

			Component shown = ViewOf(state);
			if (shown != null) shown.gameObject.SetActive(true);
		}

		private void SetShown(Component view, bool shown)
		{
			if (view != null && !shown) view.gameObject.SetActive(false);
		}

		private Component ViewOf(RewardViewState state)
		{
			switch (state) {
			case RewardViewState.Catalogue: return catalogueView;
			case RewardViewState.History: return historyView;
			case RewardViewState.PlayerProfile: return playerProfileView;
			case RewardViewState.Redeem: return redeemView;
			case RewardViewState.Survey: return surveyView;
			case RewardViewState.Claim: return claimView;
			case RewardViewState.Address: return addressView;
			}
			return null;
		}
	}
}
