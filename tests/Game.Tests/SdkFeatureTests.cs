using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Example;
using Fentaza.Framework;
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
		// shows the code to claim, the claim marks it claimed, and the history lists it.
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

		/// <summary>A connection that always fails (no network): the HTTP replacement calls back with a null response.</summary>
		class NoNetwork : HttpMessageHandler
		{
			protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
			{
				throw new HttpRequestException("connection refused");
			}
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
	}
}
