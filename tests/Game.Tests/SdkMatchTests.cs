using System.Collections.Generic;
using System.Net.Http;
using System.Text.Json;
using Example;
using Fentaza.Framework;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// <summary>Matches on the demo's leaderboard (registered for matchmaking in FentazaLeaderboardSettings), played from its social board.</summary>
	public class SdkMatchTests : SdkTest
	{
		const string Board = "demo-leaderboard";

		/// <summary>A Facebook friend of Ann's with a score on the board; returns their id.</summary>
		static string Friend(string name, string fbId, int score)
		{
			string id = Scenes.Server.RegisterPlayer(name + "@mail.example", "pw", name);
			Scenes.Server.LinkFacebook(name + "@mail.example", fbId);
			Call(HttpMethod.Post, "/api/player/leaderboards/" + Board + "/scores", "Bearer " + Membership(fbId), "{\"value\":" + score + "}");
			return id;
		}

		/// <summary>Ann, with those Facebook friends, logs in through the login modals.</summary>
		void AnnLogsIn(params string[] friendFbIds)
		{
			Scenes.SetFacebookUser(FB.TestUserId, friendFbIds);
			Register();
			Start("demo");
			Assert.True(LoginWithFacebook());
		}

		void ShowSocialBoard()
		{
			FentazaSDK.Leaderboard.ShowView(Board);
			Host.Step();
			Assert.True(Until(() => !IsShown("loading")));
			Host.Press("Social");
			Assert.True(Until(() => !IsShown("loading")));
		}

		/// <summary>Taps the board's row (or champion header) of that player.</summary>
		void PressRow(string player)
		{
			PressBeside(Shown("playerName") == player ? "playerName" : "nameText", player);
		}

		/// <summary>The friend's side, played on their own device: a challenge to Ann and/or their score in the open match.</summary>
		static string Challenge(string fbId, string annId)
		{
			return Call(HttpMethod.Post, "/api/player/matches", "Bearer " + Membership(fbId), "{\"defender\":\"" + annId + "\",\"leaderboard\":\"" + Board + "\"}").GetProperty("_id").GetString();
		}

		static void PlaySide(string fbId, string matchId, int score)
		{
			Call(HttpMethod.Put, "/api/player/matches/" + matchId, "Bearer " + Membership(fbId), "{\"score\":" + score + "}");
		}

		/// <summary>Ann accepts the match in the play modal, scores in the game, and gets the end-of-match callback.</summary>
		void AcceptAndScore(int score)
		{
			Assert.True(Until(() => IsShown("TT Play Match(Clone)")), Output.ToString());
			Press("AcceptButton");
			Assert.True(FentazaSDK.isInMatchmaking);
			Assert.False(IsShown("TT Leaderboard(Clone)"));
			FentazaSDK.Matchmaking.SubmitMatchScore(score, () => closed = true);
		}
		bool closed;

		List<TTMatchModel> Matches()
		{
			List<TTMatchModel> got = null;
			bool done = false;
			FentazaSDK.Matchmaking.GetMatches(Board, m => { got = m; done = true; });
			Assert.True(Until(() => done));
			Assert.NotNull(got);
			return got;
		}

		// F9: Ann challenges Bob (start, play), scores, sees the match sent, Bob plays, Ann archives her win.
		[Fact]
		public void ChallengePlayedScoredAndArchived()
		{
			Friend("bob", "2000", 300);
			AnnLogsIn("2000");
			ShowSocialBoard();
			PressRow("bob");
			Assert.True(IsShown("TT Start Match(Clone)"));
			Press("startButton");
			AcceptAndScore(500);
			Assert.True(Until(() => closed));

			ShowSocialBoard();
			PressRow("bob");
			Assert.True(IsShown("TT Match Sent(Clone)"));
			Press("buttonOK");
			string matchId = Matches()[0].ObjectID;
			PlaySide("2000", matchId, 200);

			ShowSocialBoard();
			PressRow("bob");
			Assert.True(Until(() => IsShown("TT Archive Match(Clone)")));
			Assert.Equal("You win!", Shown("title"));
			Assert.Empty(Matches());
		}

		// Ann's challenges end in a win and a tie: archiving the tie after the win claims no win.
		[Fact]
		public void AttackerArchivesWinThenTie()
		{
			Friend("bob", "2000", 300);
			Friend("carl", "3000", 200);
			AnnLogsIn("2000", "3000");
			foreach (string name in new[] { "bob", "carl" })
			{
				ShowSocialBoard();
				PressRow(name);
				Press("startButton");
				closed = false;
				AcceptAndScore(400);
				Assert.True(Until(() => closed));
			}
			foreach (TTMatchModel m in Matches())
				PlaySide(m.Defender.Name == "bob" ? "2000" : "3000", m.ObjectID, m.Defender.Name == "bob" ? 100 : 400);
			ShowSocialBoard();
			PressRow("bob");
			Assert.True(Until(() => IsShown("TT Archive Match(Clone)")));
			Assert.Equal("You win!", Shown("title"));
			Press("closeButton");
			Assert.True(Until(() => !IsShown("loading")));
			PressRow("carl");
			Assert.True(Until(() => IsShown("TT Archive Match(Clone)")));
			Assert.Equal("", Shown("title"));
		}

		// Ann defends: her higher score wins, a tie names no one, a lower one loses (the end-of-match modal);
		// bob's next challenge, beside their ended match, still lists him once.
		[Fact]
		public void DefenderWinTieAndLoss()
		{
			string annId = Register();
			int[] theirs = { 100, 400, 900 };
			string[] names = { "bob", "carl", "dan" }, fb = { "2000", "3000", "4000" }, titles = { "You win!", "", "You lose" };
			for (int i = 0; i < 3; i++)
			{
				Friend(names[i], fb[i], theirs[i]);
				PlaySide(fb[i], Challenge(fb[i], annId), theirs[i]);
			}
			Scenes.SetFacebookUser(FB.TestUserId, fb);
			Start("demo");
			Assert.True(LoginWithFacebook());
			for (int i = 0; i < 3; i++)
			{
				ShowSocialBoard();
				PressRow(names[i]);
				closed = false;
				AcceptAndScore(400);
				Assert.True(Until(() => IsShown("TT End Match(Clone)")), Output.ToString());
				Assert.Equal(titles[i], Shown("title"));
				Assert.False(closed);
				Press("closeButton");
				Assert.True(closed);
			}
			Challenge(fb[0], annId);
			ShowSocialBoard();
			Assert.Single(UnityEngine.Object.FindObjectsOfType<Text>(), t => (t.name == "nameText" || t.name == "playerName") && t.text == "bob" && t.isActiveAndEnabled);
		}

		// Ann declines Bob's challenge: it is cancelled (alert) and leaves her list.
		[Fact]
		public void DeclinedChallengeIsCancelled()
		{
			string annId = Register();
			Friend("bob", "2000", 300);
			PlaySide("2000", Challenge("2000", annId), 300);
			Scenes.SetFacebookUser(FB.TestUserId, "2000");
			Start("demo");
			Assert.True(LoginWithFacebook());
			ShowSocialBoard();
			PressRow("bob");
			Assert.True(Until(() => IsShown("TT Play Match(Clone)")));
			Press("DenyButton");
			Assert.True(Until(() => IsShown("TT Alert(Clone)")));
			Assert.Equal("The match was cancelled.", Shown("messageText"));
			Assert.Empty(Matches());
		}
	}
}
