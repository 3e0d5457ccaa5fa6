using System;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Hearts: GameManager spends them, TimeManager refills them (heartRegenRate 300 s, maxHeart 5).</summary>
	public class GameHeartsTests : GameTest
	{
		static int Hearts { get { return GameManager.instance.heartToPlay; } }

		/// <summary>PlayerPrefs as TimeManager saved them when the app went away secondsAway ago (DateTime.Now, as it reads), then the start.</summary>
		void StartAfterAway(int hearts, float timeToWait, double secondsAway)
		{
			PlayerPrefs.SetInt("heartToPlay", hearts);
			PlayerPrefs.SetFloat("timeToWait", timeToWait);
			PlayerPrefs.SetString("sysString", DateTime.Now.AddSeconds(-secondsAway).ToBinary().ToString());
			Assert.True(Task.Run(() => Start("game", 1.1f)).Wait(TimeSpan.FromSeconds(20)), "the start froze");
		}

		[Fact]
		public void G7_PlayUsesAHeartCountdownShowsAndTimeAwayRefillsIt()
		{
			Start("game");
			Assert.Equal(5, Hearts);
			Host.Press("Play");
			Assert.Equal(4, PlayerPrefs.GetInt("heartToPlay"));
			Host.Wait(0.5f);
			Assert.Equal("4:59", Shown("textTimeToWait"));

			UnityHost.SendMessageToAll("OnApplicationPause", true);
			Assert.Contains("[Notification] Scheduled 1 \"Nyawa sudah penuh!\" in 299s", Log);
			PlayerPrefs.SetString("sysString", DateTime.Now.AddSeconds(-300).ToBinary().ToString()); // five minutes away
			UnityHost.SendMessageToAll("OnApplicationPause", false);
			Assert.Equal(5, Hearts);
			Host.Wait(1f);
			Assert.Equal("", Shown("textTimeToWait"));
		}

		[Fact]
		public void HeartsRefillPerRegenPeriodAwayAndLiveAndABackwardClockDoesNotFreezeOrGiveHearts()
		{
			StartAfterAway(0, 1500, -3600); // the clock went back an hour
			Assert.Equal("4:59", Shown("textTimeToWait"));
			Host.Press("Play"); // no heart, no game
			Assert.Equal(0, Hearts);
			Assert.False(Active("PlayScreen"));

			UnityHost.Reset();
			StartAfterAway(3, 600, 400); // two hearts missing, one period and a bit away
			Assert.Equal(4, Hearts);
			Assert.Equal("3:19", Shown("textTimeToWait"));
			new GameObject("TimeManager").AddComponent<TimeManager>(); // the scene's copy again, as on a return to the scene: it goes, the running one counts alone
			for (int s = 0; s < 190; s++) UnityHost.Step(1f);
			Assert.Equal(4, Hearts);
			for (int s = 0; s < 10; s++) UnityHost.Step(1f);
			Assert.Equal(5, Hearts);
		}
	}
}
