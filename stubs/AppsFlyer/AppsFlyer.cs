// Stand-in for the AppsFlyer attribution plugin (global AppsFlyer class): a plain stand-in that prints each call.
using UnityEngine;

public static class AppsFlyer
{
	public static void setAppsFlyerKey(string key)
	{
		Debug.Log("[AppsFlyer stand-in] setAppsFlyerKey");
	}

	public static void setAppID(string appId)
	{
		Debug.Log("[AppsFlyer stand-in] setAppID " + appId);
	}

	public static void trackAppLaunch()
	{
		Debug.Log("[AppsFlyer stand-in] trackAppLaunch");
	}
}
