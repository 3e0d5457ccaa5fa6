using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Example;
using Fentaza.Framework;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class SdkFeatureTests : SdkTest
	{
		// F8: a triggered achievement's message is queued, then shown as a toast (the demo's buttons).
		[Fact]
		public void AchievementMessageShownAsToast()
		{
			StartLoggedIn();
			Press("Achievement");
			Press("Trigger Achievement evolve_1");
			Host.Wait(0.3f);
			Assert.False(IsShown("TT Toast(Clone)"));
			Press("Show Toast");
			Assert.True(Until(() => IsShown("TT Toast(Clone)")), Output.ToString());
			Assert.Equal("Achievement achievement-evolve-1 unlocked! +10 credits", Shown("messageText"));
		}

		// Logged out, a triggered achievement first invites to log in (toast); its tap opens the rewards, and after the
		// login there the achievement is triggered, its message shown and the credits it granted reach the open rewards' header;
		// closing the rewards after the login cancels nothing.
		[Fact]
		public void AchievementWhileLoggedOutWaitsForLogin()
		{
			Register();
			Start("demo");
			Press("Achievement");
			Press("Trigger Achievement evolve_1");
			Assert.True(Until(() => IsShown("TT Toast(Clone)")));
			Assert.Equal("Please log in to redeem your reward.", Shown("messageText"));
			Press("TT Toast(Clone)/button");
			Assert.True(Until(() => IsShown("TT Reward(Clone)")), Output.ToString());
			Press("loginButton");
			Press("loginFacebookButton");
			Assert.True(Until(() => IsShown("TT Login Success(Clone)")));
			Press("okButton");
			Assert.True(Until(() => Shown("messageText") == "Achievement achievement-evolve-1 unlocked! +10 credits"), Output.ToString());
			Assert.True(Until(() => Shown("playerCredits") == "60 p"), Output.ToString());
			Press("backButton", "backButton");
			Assert.False(IsShown("TT Reward(Clone)"));
			Assert.DoesNotContain("User Cancel Login", Log);
		}

		// Logged out, the player who opens the rewards from the toast, dismisses the login and closes the rewards cancels
		// the achievement: a later login does not trigger it.
		[Fact]
		public void AchievementWhileLoggedOutIsCancelledWhenTheRewardsCloseWithoutLogin()
		{
			Register();
			Start("demo");
			Press("Achievement");
			Press("Trigger Achievement evolve_1");
			Assert.True(Until(() => IsShown("TT Toast(Clone)")));
			Press("TT Toast(Clone)/button");
			Assert.True(Until(() => IsShown("TT Reward(Clone)")), Output.ToString());
			Press("loginButton", "cancelButon", "backButton", "backButton");
			Assert.False(IsShown("TT Reward(Clone)"));
			Assert.Contains("User Cancel Login", Log);
			Assert.True(LoginWithFacebook());
			Host.Wait(1f);
			Assert.Single(System.Text.RegularExpressions.Regex.Matches(Log, @"\[ Fentaza SDK \] Trigger Achievement"));
		}

		// F8: an achievement the server refuses (an unknown key gives no id: no such route) reports false.
		[Fact]
		public void RefusedAchievementReportsFalse()
		{
			StartLoggedIn();
			bool? triggered = null;
			FentazaSDK.Achievement.TriggerAchievement(null, ok => triggered = ok);
			Assert.True(Until(() => triggered != null), Log);
			Assert.False(triggered.Value);
		}

		// F12: the text saved comes back; deleting reports success, and the save is gone after.
		[Fact]
		public void CloudSaveRoundTrip()
		{
			StartLoggedIn();
			bool? uploaded = null, deleted = null;
			string text = "", after = "";
			FentazaSDK.CloudSave.UploadSave("slot1", "level=7;coins=120", ok => uploaded = ok);
			Assert.True(Until(() => uploaded != null) && uploaded.Value);
			FentazaSDK.CloudSave.DonwloadSave("slot1", t => text = t);
			Assert.True(Until(() => text != ""));
			Assert.Equal("level=7;coins=120", text);
			FentazaSDK.CloudSave.DeleteSave("slot1", ok => deleted = ok);
			Assert.True(Until(() => deleted != null) && deleted.Value);
			FentazaSDK.CloudSave.DonwloadSave("slot1", t => after = t);
			Assert.True(Until(() => after != ""));
			Assert.Null(after);
		}

		// F10: the catalogue lists the rewards; one Ann cannot afford cannot be redeemed; redeeming one takes its price,
		// shows the code to claim, the claim marks it claimed, the history lists it, the profile shows her.
		[Fact]
		public void RewardRedeemClaimAndHistory()
		{
			Scenes.Server.AddReward("Pulsa 10k", 30);
			Scenes.Server.AddReward("T-shirt", 80);
			StartLoggedIn();
			FentazaSDK.Reward.ShowView();
			Assert.True(Until(() => IsShown("cardPrefab(Clone)")));
			Assert.Equal("50 p", Shown("playerCredits"));
			PressBeside("itemName", "T-shirt");
			Assert.False(Host.Press("redeemButton"));
			Press("backButton");
			PressBeside("itemName", "Pulsa 10k");
			Press("redeemButton");
			Assert.True(Until(() => IsShown("TT Reward Claim(Clone)")));
			Assert.Equal("Pending", Shown("status"));
			Assert.Matches("^[0-9]+$", Shown("code"));
			Press("claimButton");
			Assert.True(Until(() => Shown("status") == "Claimed"));
			Press("backButton");
			Assert.True(Until(() => IsShown("TT Reward History(Clone)") && Shown("itemName") == "Pulsa 10k"));
			Assert.Equal("20 p", Shown("playerCredits"));
			Press("playerProfileButton/button");
			Assert.True(Until(() => IsShown("TT Reward Player Profile(Clone)")), Output.ToString());
			Assert.Equal(Email, Shown("playerEmail"));
		}

		// F10: logged out on a reward's redeem screen, the player dismisses the login there, then a level loads and the
		// reward screens are destroyed; a later login leaves the destroyed redeem card alone.
		[Fact]
		public void DestroyedRedeemScreenIsNotRenderedByALaterLogin()
		{
			Scenes.Server.AddReward("Pulsa 10k", 30);
			Register();
			Start("demo");
			FentazaSDK.Reward.ShowView();
			Assert.True(Until(() => IsShown("cardPrefab(Clone)")));
			PressBeside("itemName", "Pulsa 10k");
			UIRedeemContentCard card = UnityEngine.Object.FindObjectOfType<UIRedeemContentCard>();
			Press("redeemContentCard/loginButton", "cancelButon");
			Application.LoadLevel("demo");
			Assert.True(Until(() => card == null));
			Assert.True(LoginWithFacebook());
			Assert.False(card.redeemButton.interactable);
		}

		// F10 (address, survey): a shipped reward with a question asks for the address, then the answer; both reach the backend.
		[Fact]
		public void ShippedRewardTakesAddressAndSurveyAnswer()
		{
			Scenes.Server.AddReward("Mug", 30, "featured", 10, "1", true, "Favourite colour?");
			StartLoggedIn();
			FentazaSDK.Reward.ShowView();
			Assert.True(Until(() => IsShown("cardPrefab(Clone)")));
			PressBeside("itemName", "Mug");
			Press("redeemButton");
			Assert.True(Until(() => IsShown("TT Reward Address(Clone)")));
			Host.Wait(0.5f); // the saved addresses load
			Type("address1", "Jl. Merdeka 1");
			Type("city", "Jakarta");
			Type("state", "DKI");
			Type("postcode", "10110");
			Type("phone", "08123456789");
			Press("submitButton");
			Assert.True(Until(() => Shown("questionLabel") == "Favourite colour?"));
			Type("inputField", "Blue");
			Press("submitButton");
			Assert.True(Until(() => IsShown("TT Reward Claim(Clone)")));
			Assert.Equal("Jl. Merdeka 1, , Jakarta, DKI, 10110, ID", Shown("shippingAddress"));
			string stored = Call(HttpMethod.Get, "/api/player/rewardsTransactions", "Bearer " + PlayerPrefs.GetString("membershipToken"))[0].ToString();
			Assert.Contains("Blue", stored);
			Assert.Contains("Jakarta", stored);
		}

		// F10 (survey): a box ticked in one reward's checkbox survey, left by back, is neither shown nor sent in the next reward's survey.
		[Fact]
		public void CheckboxSurveyStartsUnanswered()
		{
			Scenes.Server.AddReward("Mug", 10, "featured", 10, "1", false, "Mug colour?");
			Scenes.Server.AddReward("Cap", 10, "featured", 10, "1", false, "Cap colour?");
			StartLoggedIn();
			BestHTTP.HTTPRequest.Handler = new Rewritten(path => path.EndsWith("/rewards"), // the survey questions are checkboxes of two colours
				body => body.Replace("\"type\":\"text\"", "\"type\":\"checkbox\",\"options\":[\"Red\",\"Blue\"]"));
			FentazaSDK.Reward.ShowView();
			Assert.True(Until(() => IsShown("cardPrefab(Clone)")));
			PressBeside("itemName", "Mug");
			Press("redeemButton");
			Assert.True(Until(() => Shown("questionLabel") == "Mug colour?"));
			Press("toggle", "backButton", "backButton");
			PressBeside("itemName", "Cap");
			Press("redeemButton");
			Assert.True(Until(() => Shown("questionLabel") == "Cap colour?"));
			Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<Toggle>(), t => t.isOn && t.isActiveAndEnabled);
			Press("submitButton");
			Assert.True(Until(() => IsShown("TT Reward Claim(Clone)")));
			string stored = Call(HttpMethod.Get, "/api/player/rewardsTransactions", "Bearer " + PlayerPrefs.GetString("membershipToken"))[0].ToString();
			Assert.Contains("\"answer\":[]", stored);
		}

		// F11 (local notifications, the demo's buttons): one is scheduled, its tap reaches the game with its data; cancel removes it.
		[Fact]
		public void LocalNotificationScheduledClickedAndCancelled()
		{
			Start("demo");
			TTNativeNotification device = (TTNativeNotification)FentazaSDK.Instance.nativeNotification;
			Dictionary<string, string> tapped = null;
			FentazaSDK.Notification.OnNativeNotificationClickedEvent += data => tapped = data;
			Press("LocalNativeNotification");
			Press("Create Notification in 10 s");
			Assert.Equal("Demo", Assert.Single(device.ScheduledNotifications).Title);
			device.Click(1); // the player taps it in the device's tray
			Assert.Equal("demo", tapped["source"]);
			Press("Create Notification in 10 s");
			Press("Cancel Notification");
			Assert.Empty(device.ScheduledNotifications);
		}

		// F11 (the list): Bob's challenge, Bob's ask for a heart and Ann's unclaimed reward are listed; Ann gives the heart.
		[Fact]
		public void NotificationListShowsMatchRequestRewardAndActs()
		{
			string annId = Register();
			Scenes.Server.RedeemReward(Email, Scenes.Server.AddReward("Pulsa 10k", 30));
			Scenes.Server.RegisterPlayer("bob@mail.example", "pw", "bob");
			Scenes.Server.LinkFacebook("bob@mail.example", "2000");
			string bob = "Bearer " + Membership("2000");
			Call(HttpMethod.Post, "/api/player/matches", bob, "{\"defender\":\"" + annId + "\",\"leaderboard\":\"demo-leaderboard\"}");
			Call(HttpMethod.Post, "/api/player/itemRequests", bob, "{\"type\":\"ask\",\"item\":\"heart\",\"to\":[\"" + FB.TestUserId + "\"]}");
			PlayerPrefs.SetString("membershipToken", Membership(FB.TestAccessToken));
			Start("demo");

			FentazaSDK.Notification.ShowView();
			Assert.True(Until(() => Shown("description") != null && Listed().Split(',').Length == 3), Output.ToString());
			Assert.Equal("Pulsa 10k,bob:demo-leaderboard,bob:heart", Listed());
			PressBeside("description", "heart", "subButtonA");
			Assert.True(Until(() => Call(HttpMethod.Get, "/api/player/itemRequests", bob)[0].GetProperty("status").GetString() == "ended"));
		}

		/// <summary>The notification items shown, sorted: title, or title:description for matches and requests.</summary>
		static string Listed()
		{
			List<string> items = new List<string>();
			foreach (UINotificationItem item in UnityEngine.Object.FindObjectsOfType<UINotificationItem>())
				if (item.isActiveAndEnabled) items.Add(item.Model.NotifCategory == TTNotificationItemCategory.REWARD ? item.title.text : item.title.text + ":" + item.description.text);
			items.Sort(string.CompareOrdinal);
			return string.Join(",", items);
		}

		// A failed connection reaches each caller as its failure answer, not silence.
		[Fact]
		public void FailedConnectionAnswersEachCallWithFailure()
		{
			StartLoggedIn();
			BestHTTP.HTTPRequest.Handler = new NoNetwork();
			bool? uploaded = null, submitted = null, unlinked = null;
			bool scoresDone = false, infoDone = false;
			FentazaSDK.CloudSave.UploadSave("slot1", "x", ok => uploaded = ok);
			FentazaSDK.Leaderboard.SubmitScore("board", 5, ok => submitted = ok);
			FentazaSDK.Authentication.UnlinkFacebook(ok => unlinked = ok);
			Assert.True(Until(() => uploaded != null && submitted != null && unlinked != null));
			Assert.False(uploaded.Value || submitted.Value || unlinked.Value);
			FentazaSDK.Leaderboard.GetGlobalScores("board", TTLeaderboardTimeFrame.Daily, s => scoresDone = s == null);
			Assert.True(Until(() => scoresDone));
			FentazaSDK.Leaderboard.GetInfo("board", m => infoDone = m == null);
			Assert.True(Until(() => infoDone));
		}

		/// <summary>A server that answers every request 304 Not Modified, with no body.</summary>
		class NotModified : HttpMessageHandler
		{
			protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
			{
				return Task.FromResult(new HttpResponseMessage(System.Net.HttpStatusCode.NotModified));
			}
		}

		// A success answer the SDK cannot read (a Wi-Fi sign-in page, not JSON; a 304 with no body) reaches each caller as
		// its failure answer too; the catalogue and the history offer a retry (F8, F7, F10).
		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void UnreadableAnswerAnswersEachCallWithFailure(bool notModified)
		{
			HttpMessageHandler unreadable = notModified ? (HttpMessageHandler)new NotModified() : new Portal();
			Scenes.Server.AddReward("Pulsa 10k", 30);
			StartLoggedIn();
			BestHTTP.HTTPRequest.Handler = unreadable;
			bool? triggered = null;
			bool globalDone = false, infoDone = false;
			FentazaSDK.Achievement.TriggerAchievement("evolve_1", ok => triggered = ok);
			Assert.True(Until(() => triggered != null));
			Assert.False(triggered.Value);
			FentazaSDK.Leaderboard.GetGlobalScores("board", TTLeaderboardTimeFrame.Daily, s => globalDone = s == null);
			Assert.True(Until(() => globalDone));
			FentazaSDK.Leaderboard.GetInfo("board", m => infoDone = m == null);
			Assert.True(Until(() => infoDone));
			FentazaSDK.Reward.ShowView();
			Assert.True(Until(() => IsShown("retryButton")), Output.ToString());
			BestHTTP.HTTPRequest.Handler = Scenes.Server;
			Press("retryButton");
			Assert.True(Until(() => IsShown("cardPrefab(Clone)")), Output.ToString());
			BestHTTP.HTTPRequest.Handler = unreadable;
			Press("historyButton/button");
			Assert.True(Until(() => IsShown("TT Reward History(Clone)") && IsShown("retryButton")), Output.ToString());
		}

		/// <summary>A server that takes the request and never answers.</summary>
		class NoAnswer : HttpMessageHandler
		{
			protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
			{
				return new TaskCompletionSource<HttpResponseMessage>().Task;
			}
		}

		// A call the server never answers ends with its failure answer once the SDK's 10 s time-out passes.
		[Fact]
		public void UnansweredCallTimesOut()
		{
			StartLoggedIn();
			BestHTTP.HTTPRequest.Handler = new NoAnswer();
			bool? uploaded = null;
			FentazaSDK.CloudSave.UploadSave("slot1", "x", ok => uploaded = ok);
			Assert.False(Until(() => uploaded != null, 9.5f));
			Assert.True(Until(() => uploaded != null, 1f));
			Assert.False(uploaded.Value);
		}
	}
}
