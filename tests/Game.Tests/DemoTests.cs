using System;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Example;
using UnityEngine;
using Xunit;
using Crash = Fabric.Crashlytics.Crashlytics;

namespace Game.Tests
{
	/// <summary>The SDK demo (F22) and its areas with no other home here: server time (F17), gifting (F18), social sharing (F19), crash reporting (F20).</summary>
	public class DemoTests : MiscTest
	{
		/// <summary>
		/// FB.TestLog and Crash.TestLog are reached through their types, not through this instance,
		/// so they are cleared here to keep entries from earlier tests out of the assertions.
		/// </summary>
		public DemoTests()
		{
			FB.TestLog.Clear();
			Crash.TestLog.Clear();
		}

		[Fact] // F22: each of the 12 area views opens from the main view, calls its SDK area, and Back returns
		public void DemoSwitchesToEachAreaViewWhichCallsItsSdkAreaAndBack()
		{
			// Each row holds the area button, one action button in that area, and text the action
			// must add to the log.
			string[,] views = {
				{ "Achievement", "Trigger Achievement evolve_1", "[ Fentaza SDK ] Trigger Achievement" },
				{ "Advertisement", "Check UnityAds Video", "UnityAds Video available : True" },
				{ "CloudSave", "Upload Save", "User Not Login, Cancelling" },
				{ "Gifting", "Ask Item heart", "User Not Login, Cancelling" },
				{ "LeaderboardScore", "Show Leaderboard View", "[ Fentaza SDK ] Show Leaderboard View" },
				{ "SocialFeature", "Invite Friends", "User Not Login, Cancelling" },
				{ "ServerTime", "Get Server Time", "User Not Login, Cancelling" },
				{ "LocalNativeNotification", "Show Notification View", "[ Fentaza SDK ] Show Notification View" },
				{ "Analytics", "Send User Birth Year 2000", "[Unity Analytics stand-in] SetUserBirthYear 2000" },
				{ "IAP", "Restore", "Restore Complete : True" },
				{ "Crashlytics", "Show Feedback Form", "[Crashlytics stand-in] feedback form shown" },
				{ "PushNotification", "Register Push Notification", "[GCM stand-in] Register" },
			};
			Start("demo");
			for (int i = 0; i < views.GetLength(0); i++)
			{
				// The count has to grow, not just be present, because the same text can already be
				// logged: "User Not Login, Cancelling" comes from three areas.
				int before = Count(views[i, 2]);
				Press(views[i, 0], views[i, 1]);
				Assert.Contains("Demo view : " + views[i, 0], Log);
				Assert.True(Count(views[i, 2]) > before, views[i, 0] + ": " + views[i, 2]);
				Press("Back");
				// The label count is checked after every Back, so a view that does not return, or
				// that leaves labels behind, fails at its own row.
				Assert.Equal(12, UnityHost.GuiLabels.Count);
			}
		}

		[Fact] // F17
		public void DemoGetsTheServersUtcTime()
		{
			DateTime now = new DateTime(2026, 3, 4, 5, 6, 7, DateTimeKind.Utc);
			// With a pinned clock, the expected text can be built from the same value by plain
			// string concatenation.
			Scenes.Server.Now = () => now;
			Start("demo");
			LogInFromDemo();
			Press("ServerTime", "Get Server Time");
			// Log is passed as the failure message, so a timeout shows what was logged instead.
			Assert.True(Until(() => Log.Contains("Server Time : ")), Log);
			Assert.Contains("Server Time : " + now, Log);
		}

		/// <summary>A backend that answers every request with 500.</summary>
		class BrokenServer : HttpMessageHandler
		{
			protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
			{
				// Every call gets status 500 with an empty JSON object as its body.
				return Task.FromResult(new HttpResponseMessage(HttpStatusCode.InternalServerError) { RequestMessage = request, Content = new StringContent("{}") });
			}
		}

		[Fact] // F17: logged out nothing is asked (no answer); a failing server answers no time
		public void ServerTimeNeedsALoginAndAFailingServerGivesNoTime()
		{
			Start("demo");
			Press("ServerTime", "Get Server Time");
			// Nothing is asked, so no answer will come; the short wait gives a late reply time to
			// show up before its absence is asserted.
			Host.Wait(0.2f);
			Assert.Contains("User Not Login, Cancelling", Log);
			Assert.DoesNotContain("Server Time : ", Log);

			Press("Back");
			LogInFromDemo();
			// The handler is swapped in only after logging in, so the login still reaches the
			// normal server.
			BestHTTP.HTTPRequest.Handler = new BrokenServer();
			Press("ServerTime", "Get Server Time");
			Assert.True(Until(() => Log.Contains("Server Time : ")), Log);
			Assert.Contains("[Time] Fail Get Server Time : InternalServerError", Log);
			// Removing "\r" lets the check pass with either line ending; the time after the label
			// is empty.
			Assert.Contains("Server Time : \n", Log.Replace("\r", ""));
		}

		[Fact] // F18
		public void DemoAsksForAndGivesAnItemToTheFacebookFriends()
		{
			Start("demo");
			LogInFromDemo();
			Press("Gifting", "Ask Item heart", "Give Item heart");
			// Asking and giving each record one request, so the count must reach 2.
			Assert.True(Until(() => Count("[Gifting] 1 item request(s) recorded") == 2), Log);
			Assert.Contains("apprequest Could you send me heart? to " + BobFacebookId + " data ask:heart", FB.TestLog);
			Assert.Contains("apprequest Here is heart for you! to " + BobFacebookId + " data give:heart", FB.TestLog);
		}

		[Fact] // F18: with no Facebook friends to send to, nothing is asked of the server
		public void GiftingWithNoFriendsSendsNoRequest()
		{
			Start("demo");
			LogInFromDemo();
			// The test user has no Facebook friends to send to.
			Scenes.SetFacebookUser(FB.TestUserId);
			Press("Gifting", "Ask Item heart");
			Assert.True(Until(() => Log.Contains("[Gifting] App request not sent")), Log);
			// The wait lets a late server record appear before its absence is asserted.
			Host.Wait(0.2f);
			Assert.DoesNotContain("item request(s) recorded", Log);
		}

		[Fact] // F19
		public void DemoInvitesAndPostsThroughFacebookAndEachCompletionCallbackFires()
		{
			Start("demo");
			LogInFromDemo();
			Press("SocialFeature", "Invite Friends", "Post", "Post Screenshot", "Post Image", "Post Image URL");
			Assert.True(Until(() => Log.Contains("Post Image URL : True")), Log);
			AssertLogged("Invite Friends complete", "Post : True", "Post Screenshot : True", "Post Image : True", "Post Image URL : True");
			Assert.Contains(FB.TestLog, l => l.StartsWith("apprequest Come and play with me! to " + BobFacebookId));
			Assert.Contains(FB.TestLog, l => l.StartsWith("feed ") && l.Contains("Demo post"));
			// Post Screenshot and Post Image both upload to /me/photos with the same text, which
			// makes two entries.
			Assert.Equal(2, FB.TestLog.FindAll(l => l.StartsWith("api POST /me/photos Demo post image ")).Count);
			Assert.Contains("api POST /me/photos Demo post url https://example.com/demo.png", FB.TestLog);
		}

		[Fact] // F19: when Facebook refuses (its session ended), posts report false and an unsent invite still completes
		public void RefusedPostsReportFalseAndAnUnsentInviteStillCompletes()
		{
			Start("demo");
			LogInFromDemo();
			// Logging out of Facebook after the game login ends its session, so Facebook refuses
			// the calls that follow.
			FB.Logout();
			Press("SocialFeature", "Invite Friends", "Post", "Post Image URL");
			Assert.True(Until(() => Log.Contains("Post Image URL : ")), Log);
			AssertLogged("[Social] Invite not sent", "Invite Friends complete");
			AssertLogged("Post : False", "Post Image URL : False");
		}

		[Fact] // F20
		public void DemoForcesACrashAndShowsTheFeedbackFormThroughTheCrashReporter()
		{
			Start("demo");
			Press("Crashlytics", "Force App Crash", "Show Feedback Form");
			// The log must hold exactly these two entries, in this order.
			Assert.Equal(new[] { "crash", "feedback" }, Crash.TestLog);
		}
	}
}
