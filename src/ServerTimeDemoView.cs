/*
 * IMGUI demo page with one button that asks the SDK for the server time and logs the UTC value
 * passed to its callback.
 */
using UnityEngine;
using Fentaza.Framework;

public class ServerTimeDemoView : BaseDemoView
{
	public ServerTimeDemoView()
	{
		type = DemoViewType.ServerTime;
	}

	public override void Render()
	{
		if (GUILayout.Button("Get Server Time", TTUIUtility.buttonLayoutOption))
		{
			FentazaSDK.GetServerTime(utcTime => Debug.Log("Server Time : " + utcTime));
		}
		RenderBack();
	}
}
