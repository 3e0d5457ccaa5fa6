/*
 * IMGUI demo page for one leaderboard id. It can open the leaderboard view, log its info, submit a
 * random score, and fetch global and social scores for every time frame.
 */
using UnityEngine;
using Fentaza.Framework;

public class LeaderboardDemoView : BaseDemoView
{
	const string leaderboardId = "demo-leaderboard";

	public LeaderboardDemoView()
	{
		type = DemoViewType.LeaderboardScore;
	}

	public override void Render()
	{
		if (GUILayout.Button("Show Leaderboard View", TTUIUtility.buttonLayoutOption))
		{
			FentazaSDK.Leaderboard.ShowView(leaderboardId);
		}
		if (GUILayout.Button("Get Leaderboard Info", TTUIUtility.buttonLayoutOption))
		{
			FentazaSDK.Leaderboard.GetInfo(leaderboardId, leaderboard => Debug.Log("Leaderboard Info : " + leaderboard));
		}
		if (GUILayout.Button("Submit Random Score", TTUIUtility.buttonLayoutOption))
		{
			// The integer Random.Range excludes its upper bound, so the submitted score is between
			// 1 and 999.
			int score = Random.Range(1, 1000);
			FentazaSDK.Leaderboard.SubmitScore(leaderboardId, score, isSuccess => Debug.Log("Submit Score " + score + " : " + isSuccess));
		}
		// Each value of TTLeaderboardTimeFrame adds a pair of buttons, so a new time frame shows
		// up here without any change to this code.
		foreach (TTLeaderboardTimeFrame timeFrame in System.Enum.GetValues(typeof(TTLeaderboardTimeFrame)))
		{
			if (GUILayout.Button("Get Global Scores " + timeFrame, TTUIUtility.buttonLayoutOption))
			{
				// Only the number of scores is logged, and a null list is logged as 0.
				FentazaSDK.Leaderboard.GetGlobalScores(leaderboardId, timeFrame, scores => Debug.Log("Global Scores : " + (scores == null ? 0 : scores.Count)));
			}
			if (GUILayout.Button("Get Social Scores " + timeFrame, TTUIUtility.buttonLayoutOption))
			{
				FentazaSDK.Leaderboard.GetSocialScores(leaderboardId, timeFrame, scores => Debug.Log("Social Scores : " + (scores == null ? 0 : scores.Count)));
			}
		}
		RenderBack();
	}
}
