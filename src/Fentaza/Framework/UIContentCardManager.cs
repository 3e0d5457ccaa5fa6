/*
 * Switches the reward panel between its sub-screens. Each call hides every loaded sub-screen
 * except the requested one. If the requested one has not been loaded yet, it is created from a
 * Resources prefab on first use, and its component is cached in the matching field so later calls
 * reuse the same object.
 */
using UnityEngine;

namespace Fentaza.Framework
{
	/// <summary>
	/// Shows the reward sub-screen of a RewardViewState and hides the others. The sub-screens stay
	/// alive, so their mediators render again in OnEnable.
	/// </summary>
	public class UIContentCardManager : MonoBehaviour
	{
		/// <summary>
		/// These fields are not set in the Inspector. LoadView fills each one the first time its
		/// state is requested; until then it is null, and SetShown and ViewOf skip it.
		/// </summary>
		[System.NonSerialized] public TTRewardCatalogueView catalogueView;
		[System.NonSerialized] public TTRewardHistoryView historyView;
		[System.NonSerialized] public TTRewardPlayerProfileView playerProfileView;
		[System.NonSerialized] public TTRewardRedeemView redeemView;
		[System.NonSerialized] public TTRewardSurveyView surveyView;
		[System.NonSerialized] public TTRewardClaimView claimView;
		[System.NonSerialized] public TTRewardAddressView addressView;

		public void LoadContentCard(RewardViewState state)
		{
			// Hide first, so the shown screen's OnEnable runs after the others' OnDisable.
			SetShown(catalogueView, state == RewardViewState.Catalogue);
			// SetShown only ever hides, so a view that matches the state is left as it was here
			// and is activated at the end instead.
			SetShown(historyView, state == RewardViewState.History);
			SetShown(playerProfileView, state == RewardViewState.PlayerProfile);
			SetShown(redeemView, state == RewardViewState.Redeem);
			SetShown(surveyView, state == RewardViewState.Survey);
			SetShown(claimView, state == RewardViewState.Claim);
			SetShown(addressView, state == RewardViewState.Address);

			// A state outside the seven cases gets null from both ViewOf and LoadView, so every
			// sub-screen ends up hidden and nothing is shown.
			Component shown = ViewOf(state);
			if (shown == null) shown = LoadView(state);
			if (shown != null) shown.gameObject.SetActive(true);
		}

		private Component LoadView(RewardViewState state)
		{
			// The prefab name is the enum name, except PlayerProfile, whose prefab name has a
			// space. For example, History loads "Views/Reward/TT Reward History" and PlayerProfile
			// loads "Views/Reward/TT Reward Player Profile".
			string viewName = state == RewardViewState.PlayerProfile ? "Player Profile" : state.ToString();
			GameObject go = (GameObject)Instantiate(Resources.Load("Views/Reward/TT Reward " + viewName, typeof(GameObject)));
			go.transform.SetParent(transform);
			// The assignment inside each return caches the new view, so the next LoadContentCard
			// finds it through ViewOf instead of instantiating a second copy.
			switch (state) {
			case RewardViewState.Catalogue: return catalogueView = go.GetComponent<TTRewardCatalogueView>();
			case RewardViewState.History: return historyView = go.GetComponent<TTRewardHistoryView>();
			case RewardViewState.PlayerProfile: return playerProfileView = go.GetComponent<TTRewardPlayerProfileView>();
			case RewardViewState.Redeem: return redeemView = go.GetComponent<TTRewardRedeemView>();
			case RewardViewState.Survey: return surveyView = go.GetComponent<TTRewardSurveyView>();
			case RewardViewState.Claim: return claimView = go.GetComponent<TTRewardClaimView>();
			case RewardViewState.Address: return addressView = go.GetComponent<TTRewardAddressView>();
			}
			return null;
		}
		private void SetShown(Component view, bool shown)
		{
			// When shown is true this leaves the view alone, so LoadContentCard's final
			// SetActive(true) is the only place a view is turned on.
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
