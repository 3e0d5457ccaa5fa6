using System;
using Fentaza.Framework;
using Xunit;

namespace Game.Tests
{
	/// <summary>F13 (the SDK's ads API from the demo) and T1 (the test-ads scene).</summary>
	public class AdsTests : MiscTest
	{
		int closedInterstitial, completedVideo, closedVideo;
		readonly Action onCloseInterstitial, onCompleteVideo, onCloseVideo;

		public AdsTests()
		{
			onCloseInterstitial = () => closedInterstitial++;
			onCompleteVideo = () => completedVideo++;
			onCloseVideo = () => closedVideo++;
			FentazaSDK.Advertisement.didCloseInterstitial += onCloseInterstitial;
			FentazaSDK.Advertisement.didCompleteVideo += onCompleteVideo;
			FentazaSDK.Advertisement.didCloseVideo += onCloseVideo;
		}

		public override void Dispose()
		{
			FentazaSDK.Advertisement.didCloseInterstitial -= onCloseInterstitial;
			FentazaSDK.Advertisement.didCompleteVideo -= onCompleteVideo;
			FentazaSDK.Advertisement.didCloseVideo -= onCloseVideo;
			base.Dispose();
		}

		[Fact] // F13
		public void DemoShowsEachProvidersAdsAndTheirCloseAndCompleteEventsReachTheGame()
		{
			Start("demo");
			Press("Advertisement", "Show Chartboost Interstitial");
			Assert.Contains("[Chartboost stand-in] interstitial shown", Log);
			Assert.Equal(1, closedInterstitial);

			Press("Show UnityAds Video");
			Assert.Contains("[Unity Ads stand-in] video shown", Log);
			Assert.Equal(1, completedVideo);

			Press("Show Chartboost Video");
			Assert.Contains("[Chartboost stand-in] rewarded video shown", Log);
			Assert.Equal(2, completedVideo);
			Assert.Equal(1, closedVideo);

			Press("Show GoogleMobileAds Interstitial");
			Assert.Contains("[Google Mobile Ads stand-in] interstitial shown", Log);
			Assert.Equal(2, closedInterstitial);

			Press("Show GoogleMobileAds Banner", "Destroy Banner Ads");
			AssertLogged("[Google Mobile Ads stand-in] banner shown", "[Google Mobile Ads stand-in] banner hidden");
		}

		[Fact] // F13: ads that are not ready are not shown; each provider answers CheckAds its own way
		public void AdsNotReadyAreSkippedAndCheckAdsAnswersPerProviderAndType()
		{
			Start("demo");
			// The Google interstitial is loaded once, at init: a second one is not ready, not shown, and closes nothing.
			Press("Advertisement", "Show GoogleMobileAds Interstitial", "Show GoogleMobileAds Interstitial");
			Assert.Contains("Interstitial is not ready yet.", Log);
			Assert.Equal(1, Count("[Google Mobile Ads stand-in] interstitial shown"));
			Assert.Equal(1, closedInterstitial);

			// Chartboost has a video only once one was cached (showing one caches the next).
			Press("Check Chartboost Video", "Show Chartboost Video", "Check Chartboost Video");
			AssertLogged("Chartboost Video available : False", "Chartboost Video available : True");
			// Unity Ads has videos only; Google reports every type ready.
			Press("Check UnityAds Banner", "Check UnityAds Video", "Check GoogleMobileAds Video");
			AssertLogged("UnityAds Banner available : False", "UnityAds Video available : True", "GoogleMobileAds Video available : True");
			// A type the provider lacks is only warned about.
			Press("Show UnityAds Banner");
			Assert.Contains("[Unity Ads] No Banner Ads Implementation", Log);
		}

		[Fact] // T1
		public void TestAdsSceneStartsTheAdsAndEachButtonShowsItsProvidersAd()
		{
			Start("test-ads");
			AssertLogged("Start Test Ads", "Initiating Ads System", "[Chartboost Ads] Init", "[Unity Ads stand-in] Initialize");

			Press("Show CHARTBOOST Interstitial Ads");
			AssertLogged("[Chartboost stand-in] interstitial shown", "Close Interstitial");
			Press("Show CHARTBOOST Video Ads", "Show UNITY Video Ads", "Show GOOGLE Banner Ads", "Destroy GOOGLE Banner Ads");
			AssertLogged("[Chartboost stand-in] rewarded video shown", "[Unity Ads stand-in] video shown", "Ads ResultFinished",
				"[Google Mobile Ads stand-in] banner shown", "[Google Mobile Ads stand-in] banner hidden");
		}
	}
}
