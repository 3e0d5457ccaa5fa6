using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>F14 (the SDK's analytics API from the demo) and T2 (the test-analytics scene).</summary>
	public class AnalyticsTests : MiscTest
	{
		const string Amazon = "[Amazon Mobile Analytics stand-in] ", Unity = "[Unity Analytics stand-in] ";

		[Fact] // F14
		public void DemoEventsSessionEventsAndFocusReachTheAnalyticsServices()
		{
			Start("demo");
			Press("Analytics", "Send Custom Event", "Send IAP Transaction Event", "Start Session Event", "End Session Event", "Send User Gender Female");
			AssertLogged(Amazon + "RecordEvent Demo Event {button=demo}", Unity + "CustomEvent Demo Event {button=demo}");
			AssertLogged(Amazon + "RecordEvent _monetization.purchase {} demo_item x1 0.99 USD Android", Unity + "Transaction demo_item 0.99 USD");
			AssertLogged(Amazon + "RecordEvent Demo Session-sessionEvent {startTime=", Unity + "CustomEvent Demo Session-sessionEvent {startTime=");
			Assert.Contains(Unity + "SetUserGender F", Log);

			// The game session resumes once at launch, pauses when the app loses focus and resumes when it comes back.
			int paused = Count(Amazon + "PauseSession");
			UnityHost.SendMessageToAll("OnApplicationFocus", false);
			Host.Step();
			Assert.Equal(paused + 1, Count(Amazon + "PauseSession"));
			Assert.Equal(1, Count(Amazon + "ResumeSession"));
			UnityHost.SendMessageToAll("OnApplicationFocus", true);
			Host.Step();
			Assert.Equal(2, Count(Amazon + "ResumeSession"));
		}

		[Fact] // F14: a session starts once, an end needs a start, clearing ends the open ones
		public void SessionEventsStartOnceNeedAStartToEndAndClearEndsTheOpenOnes()
		{
			Start("demo");
			Press("Analytics", "Start Session Event", "Start Session Event");
			Assert.Equal(2, Count("Session Already Started, Please End First!"));

			Press("Clear All Session Event");
			Assert.Equal(2, Count("Demo Session-sessionEvent {startTime="));
			Press("End Session Event");
			Assert.Equal(2, Count("Session Not Started, Please Start Session with this ID!"));
			Assert.Equal(2, Count("Demo Session-sessionEvent {startTime="));
		}

		[Fact] // T2
		public void TestAnalyticsSceneRunsItsStartCommandThenStartsTheAnalytics()
		{
			Start("test-analytics");
			AssertLogged("Test Analytics", "Initiating Analytics System", Amazon + "client context deviceId=", Unity + "StartSDK");
		}
	}
}
