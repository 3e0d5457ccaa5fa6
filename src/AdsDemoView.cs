/*
 * Draws the advertising demo screen with IMGUI, offering show and check buttons for each provider
 * and ad type, plus one to destroy banners.
 */
using UnityEngine;
using Fentaza.Framework;

public class AdsDemoView : BaseDemoView
{
	public AdsDemoView()
	{
		type = DemoViewType.Advertisement;
	}

	public override void Render()
	{
		// The nested loops give two buttons per provider and type pair; with, say, 2 providers and
		// 3 types that is 12 buttons, grouped by provider with a gap after each group.
		foreach (AdsProvider provider in System.Enum.GetValues(typeof(AdsProvider)))
		{
			foreach (AdsType adsType in System.Enum.GetValues(typeof(AdsType)))
			{
				if (GUILayout.Button("Show " + provider + " " + adsType, TTUIUtility.buttonLayoutOption))
				{
					FentazaSDK.Advertisement.ShowAds(provider, adsType);
				}
				if (GUILayout.Button("Check " + provider + " " + adsType, TTUIUtility.buttonLayoutOption))
				{
					Debug.Log(provider + " " + adsType + " available : " + FentazaSDK.Advertisement.CheckAds(provider, adsType));
				}
			}
			GUILayout.Space(15);
		}
		if (GUILayout.Button("Destroy Banner Ads", TTUIUtility.buttonLayoutOption))
		{
			FentazaSDK.Advertisement.DestroyBannerAds();
		}
		RenderBack();
	}
}
