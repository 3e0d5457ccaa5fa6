/*
 * IMGUI demo page with two buttons that open the SDK's ask-item and give-item views for the item
 * id "heart" and log whether each succeeded, plus the back button.
 */
using UnityEngine;
using Fentaza.Framework;

public class GiftingDemoView : BaseDemoView
{
	const string itemId = "heart";

	public GiftingDemoView()
	{
		type = DemoViewType.Gifting;
	}

	public override void Render()
	{
		if (GUILayout.Button("Ask Item " + itemId, TTUIUtility.buttonLayoutOption))
		{
			FentazaSDK.Gifting.ShowAskItemView(itemId, isSuccess => Debug.Log("Ask Item : " + isSuccess));
		}
		if (GUILayout.Button("Give Item " + itemId, TTUIUtility.buttonLayoutOption))
		{
			FentazaSDK.Gifting.ShowGiveItemView(itemId, isSuccess => Debug.Log("Give Item : " + isSuccess));
		}
		RenderBack();
	}
}
