using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.Json.Nodes;
using Example;
using Fentaza.Framework;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class SdkLeaderboardTests : SdkTest
	{
		const string Board = "weekly-quiz";

		/// <summary>Another player (linked to a Facebook id) posts a score from their own device.</summary>
		static void OtherScores(string email, string fbId, int score)
		{
			Scenes.Server.RegisterPlayer(email, "pw", email.Substring(0, email.IndexOf('@')));
			Scenes.Server.LinkFacebook(email, fbId);
			Call(HttpMethod.Post, "/api/player/leaderboards/" + Board + "/scores", "Bearer " + Membership(fbId), "{\"value\":" + score + "}");
		}

		List<TTScoreModel> Scores(bool social, TTLeaderboardTimeFrame frame)
		{
			List<TTScoreModel> got = null;
			bool done = false;
			if (social) FentazaSDK.Leaderboard.GetSocialScores(Board, frame, s => { got = s; done = true; });
			else FentazaSDK.Leaderboard.GetGlobalScores(Board, frame, s => { got = s; done = true; });
			Assert.True(Until(() => done));
			Assert.NotNull(got);
			return got;
		}

		static string Names(List<TTScoreModel> scores)
		{
			return string.Join(",", scores.Select(s => s.Player.Name + ":" + s.Score));
		}

		// F7 (the calls): info, a submitted score, global and social lists best first.
		[Fact]
		public void InfoSubmitAndScoreLists()
		{
			Scenes.SetFacebookUser(FB.TestUserId, "2000");
			OtherScores("bob@mail.example", "2000", 300);
			OtherScores("carl@mail.example", "3000", 900);
			Register();
			Start("demo");
			LoginWithFacebook();

			TTLeaderboardModel info = null;
			FentazaSDK.Leaderboard.GetInfo(Board, m => info = m);
			bool? submitted = null;
			FentazaSDK.Leaderboard.SubmitScore(Board, 500, ok => submitted = ok);
			Assert.True(Until(() => info != null && submitted != null));
			Assert.Equal(Board, info.ObjectID);
			Assert.True(submitted.Value);

			Assert.Equal("carl:900,Ann:500,bob:300", Names(Scores(false, TTLeaderboardTimeFrame.AllTime)));
			Assert.Equal("Ann:500,bob:300", Names(Scores(true, TTLeaderboardTimeFrame.AllTime)));
		}

		// F1 and F7: after a restart Ann is logged in again by her saved token and Facebook keeps her login, so social scores list her friends.
		[Fact]
		public void SocialScoresAfterRestart()
		{
			Scenes.SetFacebookUser(FB.TestUserId, "2000");
			OtherScores("bob@mail.example", "2000", 300);
			Register();
			Start("demo");
			LoginWithFacebook();
			UnityHost.SendMessageToAll("OnApplicationQuit");
			UnityHost.Reset();
			Start("demo");
			Assert.True(FentazaSDK.IsLogin);
			Assert.Equal("bob:300", Names(Scores(true, TTLeaderboardTimeFrame.AllTime)));
		}

		/// <summary>The board as shown: the champion header, then the rows in screen order.</summary>
		static string Listed()
		{
			string shown = Shown("playerName") + ":" + Shown("playerScore");
			Transform content = GameObject.Find("Content").transform;
			for (int i = 0; i < content.childCount; i++)
			{
				UILeaderboardItem row = content.GetChild(i).GetComponent<UILeaderboardItem>();
				if (row.gameObject.activeInHierarchy) shown += "," + row.nameText.text + ":" + row.scoreText.text;
			}
			return shown;
		}

		// F7 (the view): the global tab lists best first, the social tab Ann's friends; the weekly reset countdown shows;
		// the time-frame dropdown switches to all time (dave's score from last month); the global tab again, on reused rows, lists best first;
		// a frame chosen while the social tab still loads is the one listed.
		[Fact]
		public void ViewListsScoresPerScopeWithCountdown()
		{
			Scenes.SetFacebookUser(FB.TestUserId, "2000", "4000");
			OtherScores("bob@mail.example", "2000", 300);
			OtherScores("carl@mail.example", "3000", 900);
			Scenes.Server.Now = () => DateTime.UtcNow.AddDays(-40);
			OtherScores("dave@mail.example", "4000", 700);
			Scenes.Server.Now = () => DateTime.UtcNow;
			Register();
			Start("demo");
			LoginWithFacebook();
			bool? submitted = null;
			FentazaSDK.Leaderboard.SubmitScore(Board, 500, ok => submitted = ok);
			Assert.True(Until(() => submitted == true));

			FentazaSDK.Leaderboard.ShowView(Board);
			Host.Step();
			Assert.True(Until(() => !IsShown("loading")));
			Assert.Equal("carl:900,Ann:500,bob:300", Listed());
			Assert.Equal(Board, Shown("titleText"));
			int days = 6 - ((int)DateTime.UtcNow.DayOfWeek + 6) % 7; // weekly scores reset at Monday 00:00
			Assert.StartsWith("Reset <color=grey>:</color> " + days + " <color=grey>days</color>", Shown("resetText"));
			Press("Social");
			Assert.True(Until(() => !IsShown("loading")));
			Assert.Equal("Ann:500,bob:300", Listed());
			Press("mainButton/button");
			Press("AllTime/button");
			Assert.True(Until(() => !IsShown("loading")));
			Assert.Equal("dave:700,Ann:500,bob:300", Listed());
			Press("Global");
			Assert.True(Until(() => !IsShown("loading")));
			Assert.Equal("carl:900,dave:700,Ann:500,bob:300", Listed());
			Press("Social", "mainButton/button", "Daily/button");
			Assert.True(Until(() => !IsShown("loading")));
			Assert.Equal("Ann:500,bob:300", Listed());
		}

		// The countdown follows the server's clock once the board has asked for it (every 4 minutes), weekly and monthly.
		[Fact]
		public void CountdownFollowsServerClock()
		{
			Scenes.Server.Now = () => new DateTime(2026, 1, 31, 12, 0, 0, DateTimeKind.Utc); // a Saturday noon
			StartLoggedIn();
			FentazaSDK.Leaderboard.ShowView(Board);
			string days = "Reset <color=grey>:</color> 1 <color=grey>days</color> ";
			for (int s = 0; s < 250 && !Shown("resetText").StartsWith(days); s++) UnityHost.Step(1f);
			// 36 hours to Monday 00:00, less the 5 s the countdown may have ticked since
			Assert.Contains(Shown("resetText"), new[] { days + "12 <color=grey>hours</color> 0 <color=grey>minutes</color>", days + "11 <color=grey>hours</color> 59 <color=grey>minutes</color>" });
			// monthly: 12 hours to the end of January 31st
			Press("mainButton/button");
			Press("Monthly/button");
			days = "Reset <color=grey>:</color> 0 <color=grey>days</color> ";
			Assert.Contains(Shown("resetText"), new[] { days + "12 <color=grey>hours</color> 0 <color=grey>minutes</color>", days + "11 <color=grey>hours</color> 59 <color=grey>minutes</color>" });
		}

		// A failed request offers a retry; with the network back, the retry lists the board.
		[Fact]
		public void FailedBoardOffersRetry()
		{
			OtherScores("bob@mail.example", "2000", 300);
			StartLoggedIn();
			BestHTTP.HTTPRequest.Handler = new NoNetwork();
			FentazaSDK.Leaderboard.ShowView(Board);
			Host.Step();
			Assert.True(Until(() => !IsShown("loading")));
			Assert.True(IsShown("retry"));
			BestHTTP.HTTPRequest.Handler = Scenes.Server;
			Press("retry");
			Assert.True(Until(() => !IsShown("loading") && !IsShown("retry")));
			Assert.Equal("bob:300", Listed());
		}

		// An entry without a player heads the board: the champion header shows its score with no name, on both tabs.
		[Fact]
		public void EntryWithoutPlayerHeadsTheBoard()
		{
			Scenes.SetFacebookUser(FB.TestUserId, "2000");
			OtherScores("bob@mail.example", "2000", 300);
			Register();
			Start("demo");
			LoginWithFacebook();
			bool? submitted = null;
			FentazaSDK.Leaderboard.SubmitScore(Board, 100, ok => submitted = ok);
			Assert.True(Until(() => submitted == true));
			BestHTTP.HTTPRequest.Handler = new Rewritten(path => path.Contains("/scores/"), body => // the best score comes without its player
			{
				JsonArray scores = JsonNode.Parse(body).AsArray();
				scores[0]["player"] = null;
				return scores.ToJsonString();
			});
			FentazaSDK.Leaderboard.ShowView(Board);
			Host.Step();
			Assert.True(Until(() => !IsShown("loading")));
			Assert.Equal(":300,Ann:100", Listed());
			Press("Social");
			Assert.True(Until(() => !IsShown("loading")));
			Assert.Equal(":300,Ann:100", Listed());
		}

		// Time frames: a score from last month counts all-time only; today's in every frame.
		[Fact]
		public void TimeFramesKeepOnlyTheirScores()
		{
			Scenes.Server.Now = () => DateTime.UtcNow.AddDays(-40);
			OtherScores("bob@mail.example", "2000", 800);
			Scenes.Server.Now = () => DateTime.UtcNow;
			StartLoggedIn();
			bool? submitted = null;
			FentazaSDK.Leaderboard.SubmitScore(Board, 100, ok => submitted = ok);
			Assert.True(Until(() => submitted == true));

			Assert.Equal("bob:800,Ann:100", Names(Scores(false, TTLeaderboardTimeFrame.AllTime)));
			foreach (TTLeaderboardTimeFrame frame in new[] { TTLeaderboardTimeFrame.Monthly, TTLeaderboardTimeFrame.Weekly, TTLeaderboardTimeFrame.Daily })
				Assert.Equal("Ann:100", Names(Scores(false, frame)));
		}
	}
}
