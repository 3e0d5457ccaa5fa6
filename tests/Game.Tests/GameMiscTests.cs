/*
 * Tests the quiz scene's side features through the shared GameTest helpers, judging each by what
 * it leaves behind: saved audio switches, an opened link, canvas scaling, objects that depend on
 * the current screen, console lines from each ad call, per-character vertex shifts, and the parts
 * parsed out of a web view message. Each test starts or builds its own scene, so no test depends
 * on another.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Example;
using Xunit;

namespace Game.Tests
{
	/// <summary>The quiz's smaller jobs: audio, credits, screens, ads, letter spacing, web view messages.</summary>
	public class GameMiscTests : GameTest
	{
		/// <summary>What the console got while the action and one frame ran.</summary>
		string Logged(Action action)
		{
			// Marks the log's length first, so only text written by the action and the one frame
			// after it is returned; anything printed in a later frame is missed.
			int mark = Log.Length;
			action();
			Host.Step();
			return Log.Substring(mark);
		}

		[Fact]
		public void G10_MusicAndSoundToggleSwitchAndSaveTheChoice()
		{
			Start("game");
			// Each press flips one switch and saves it at once: Music off stores 0, and pressing
			// it again re-enables the background source and stores 1.
			Host.Press("Music");
			Assert.False(AudioManager.instance.MusicBackground.enabled);
			Assert.Equal(0, ES2.Load<int>("MusicOnOff"));
			Host.Press("Sfx");
			Assert.All(AudioManager.instance.sfx, s => Assert.False(s.enabled));
			Assert.Equal(0, ES2.Load<int>("SfxOnOff"));
			Host.Press("Music");
			Assert.True(AudioManager.instance.MusicBackground.enabled);
			Assert.Equal(1, ES2.Load<int>("MusicOnOff"));
		}

		[Fact]
		public void G11_CreditOpensTheInstagramPageOfItsName()
		{
			Start("game");
			// Counting first means links opened earlier don't matter: the press must add exactly
			// one URL, at index opened.
			int opened = Application.OpenedURLs.Count;
			Host.Press("@kuis.benarsalah");
			Assert.Equal(opened + 1, Application.OpenedURLs.Count);
			Assert.Equal("https://instagram.com/kuis.benarsalah", Application.OpenedURLs[opened]);
		}

		[Fact]
		public void G12_CanvasWidthFollowsTheAspectAndClassroomShowsOnlyOnPowerUpScreen()
		{
			// Build without Start runs no frames, so the scaler first sees the resolution set
			// next; the 0.1 s wait then lets it change the width to 800 while the height stays
			// 1280.
			Scenes.Build("game");
			CanvasScaler scaler = GameObject.Find("Canvas").GetComponent<CanvasScaler>();
			scaler.referenceResolution = new Vector2(720, 1280); // a portrait canvas; the 1080x1920 screen's aspect is 0.5625
			Host.Wait(0.1f);
			Assert.Equal(new Vector2(800, 1280), scaler.referenceResolution);

			Controller_StateScreen.Set_Screen(Controller_StateScreen.CurrentState.PowerUpScreen);
			Assert.True(Active("ClassRoom"));
			Controller_StateScreen.Set_Screen(Controller_StateScreen.CurrentState.STATE_PLAY);
			Assert.False(Active("ClassRoom"));
		}

		[Fact]
		public void G13_EachAdCallAsksItsService()
		{
			Start("game");
			// Wrapping each call in Logged keeps one call's line from satisfying the next call's
			// check.
			Assert.Contains("[Google Mobile Ads stand-in] banner shown", Logged(Ads.Call_Banner));
			Assert.Contains("[Google Mobile Ads stand-in] banner hidden", Logged(Ads.Destroy_Banner));
			Assert.Contains("[Google Mobile Ads stand-in] interstitial shown", Logged(Ads.Call_Interstitial));
			Assert.Contains("[Chartboost stand-in] interstitial shown", Logged(Ads.Call_Interstitial_Chartboost));
			Assert.Contains("[Unity Ads stand-in] video shown", Logged(Ads.Call_VideoAds));
		}

		[Fact]
		public void G15_LetterSpacingShiftsEachCharacterPerLineAndAlignment()
		{
			GameObject label = new GameObject("Label");
			Text text = label.AddComponent<Text>();
			text.text = "ab\ncd";
			text.fontSize = 20;
			text.alignment = TextAnchor.MiddleCenter;
			label.AddComponent<LetterSpacing>().spacing = 10; // 2 units a character, centred lines pulled back by 1
			List<UIVertex> verts = new List<UIVertex>(new UIVertex[20]); // a quad per character, the newline's included
			label.GetComponent<LetterSpacing>().ModifyVertices(verts);
			// All twenty default vertices start at x = 0, so each x read back is the shift alone:
			// a at -1, b at 1, the newline's quad at 0, then the second line starts again with c
			// at -1 and d at 1.
			float[] expected = { -1, 1, 0, -1, 1 };
			for (int v = 0; v < 20; v++) Assert.Equal(expected[v / 4], verts[v].position.x);
		}

		[Fact]
		public void G16_WebViewMessageGivesSchemePathAndArguments()
		{
			// Checks that the encoded space in text comes back decoded and that the url value
			// arrives whole, not cut at its own colon and slashes.
			UniWebViewMessage message = new UniWebViewMessage("uniwebview://share?text=Halo%20dunia&score=7&url=https://example.com/kuis");
			Assert.Equal("uniwebview", message.scheme);
			Assert.Equal("share", message.path);
			Assert.Equal("Halo dunia", message.args["text"]);
			Assert.Equal("7", message.args["score"]);
			Assert.Equal("https://example.com/kuis", message.args["url"]);
		}
	}
}
