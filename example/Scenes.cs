using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using PlayerIOClient;
using Fentaza.Framework;

namespace Example
{
	/// <summary>
	/// The scenes, built as the editor would have saved them (the project has no scene files): root objects with
	/// their components and inspector fields wired, then activated, so Awake sees the wiring. Also the stand-ins'
	/// setup: the backend server behind BestHTTP, the Facebook player, the store's products and the Player.IO
	/// question packs.
	/// </summary>
	public static class Scenes
	{
		public static readonly string[] Names = { "game", "demo", "test-ads", "test-analytics", "reward-test", "json-test", "http-test", "question-upload" };

		/// <summary>The backend stand-in every HTTP request of this run goes to (tests seed and read it).</summary>
		public static Backend.GameServer Server { get; private set; }

		/// <summary>The HTTP test scene's player (the inspector values of BestHTTPASyncSequenceTest).</summary>
		public const string HttpTestEmail = "tester@mail.example", HttpTestPassword = "YOUR_PASSWORD";

		/// <summary>
		/// A fresh engine and stand-ins: every object destroyed, time at 0, a new empty server, the default
		/// Facebook player; dataPath (if given) is where PlayerPrefs and saves live. To restart the app with the same
		/// data and server instead: UnityHost.SendMessageToAll("OnApplicationQuit"), UnityHost.Reset(), Build again.
		/// </summary>
		public static void Setup(string dataPath = null)
		{
			UnityHost.Reset();
			if (dataPath != null) UnityHost.DataPath = dataPath;
			Server = new Backend.GameServer();
			BestHTTP.HTTPRequest.Handler = Server;
			SetFacebookUser("1000000000000001");
			// The store's product list (the plugin's inventory, set up in the editor): the demo's item.
			Unibiller.Inventory.Clear();
			Unibiller.Inventory.Add(new PurchasableItem("extra_chance", "Rp 10.000", 10000m, "IDR"));
		}

		/// <summary>The Facebook stand-in's player from now on (login gives this id and its token); friends are optional.</summary>
		public static void SetFacebookUser(string userId, params string[] friendIds)
		{
			FB.TestUserId = userId;
			FB.TestAccessToken = "fb-token-" + userId;
			FB.TestFriendIds = friendIds ?? new string[0];
			if (Server != null) Server.SetFacebookToken(FB.TestAccessToken, userId);
		}

		/// <summary>Builds and activates the scene (after Setup, run once if nobody did); returns its first root object (the context root where there is one).</summary>
		public static GameObject Build(string scene)
		{
			if (Server == null) Setup();
			List<GameObject> roots = new List<GameObject>();
			switch (scene)
			{
				case "game": BuildGame(roots); break;
				case "demo":
					// The reward catalogue the operator has set up: a digital reward, and a shipped one with a survey.
					Server.AddReward("Pulsa 10.000", 10);
					Server.AddReward("Kaos Kuis", 10, shipped: true, survey: new[] { "Ukuran kaos?" });
					Root("Fentaza", roots).AddComponent<FentazaContextView>();
					Root("Demo View Manager", roots).AddComponent<DemoViewManager>();
					break;
				case "test-ads":
					GameObject ads = Root("Test Ads", roots);
					ads.AddComponent<com.fentaza.sdk.test.ads.TestAdsContextView>();
					Child("TestAdsView", ads).AddComponent<com.fentaza.sdk.test.ads.TestAdsView>();
					break;
				case "test-analytics":
					Root("Test Analytics", roots).AddComponent<com.fentaza.sdk.test.analytics.TestAnalyticsContextView>();
					break;
				case "reward-test":
					GameObject reward = Root("Reward Test", roots);
					reward.AddComponent<TTRewardTestContextView>();
					Child("TTRewardTestView", reward).AddComponent<TTRewardTestView>();
					break;
				case "json-test":
					Root("JsonTest", roots).AddComponent<FeatureTest.JsonTest>();
					break;
				case "http-test":
					Server.RegisterPlayer(HttpTestEmail, HttpTestPassword, "Tester");
					Root("BestHTTPASyncSequenceTest", roots).AddComponent<BestHTTPASyncSequenceTest>();
					break;
				case "question-upload":
					Root("UpdateQuestions", roots).AddComponent<UpdateQuestions>();
					break;
				default:
					throw new ArgumentException("unknown scene '" + scene + "' (scenes: " + string.Join(", ", Names) + ")");
			}
			foreach (GameObject root in roots) root.SetActive(true);
			return roots[0];
		}

		// ---- the quiz ----

		static void BuildGame(List<GameObject> roots)
		{
			SeedQuestionPack();
			Root("Fentaza", roots).AddComponent<FentazaContextView>();

			GameObject camera = Root("Main Camera", roots);
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();

			// Script execution order: SourceQuestions loads the bank before UpdatePlayerIO rebuilds it from the packs.
			SourceQuestions source = Root("SourceQuestions", roots).AddComponent<SourceQuestions>();
			QuestionsManager qm = Root("QuestionsManager", roots).AddComponent<QuestionsManager>();
			UpdatePlayerIO update = Root("UpdatePlayerIO", roots).AddComponent<UpdatePlayerIO>();
			Root("TimeManager", roots).AddComponent<TimeManager>();
			GameManager gm = Root("GameManager", roots).AddComponent<GameManager>();
			Character character;
			AudioManager audio = Root("AudioManager", roots).AddComponent<AudioManager>();
			AudioSourceScript clips = Root("AudioSourceScript", roots).AddComponent<AudioSourceScript>();
			Controller_Achievement achievements = Root("Controller_Achievement", roots).AddComponent<Controller_Achievement>();
			Score score = Root("Score", roots).AddComponent<Score>();
			TextCharacterNotice notice = Root("TextCharacterNotice", roots).AddComponent<TextCharacterNotice>();
			Manager_PowerUp powerUps = Root("Manager_PowerUp", roots).AddComponent<Manager_PowerUp>();
			Manager_Evolve evolve = Root("Manager_Evolve", roots).AddComponent<Manager_Evolve>();
			Vungle_GetChance chanceOffer = Root("Vungle_GetChance", roots).AddComponent<Vungle_GetChance>();
			VungleAdsController heartVideo = Root("VungleAdsController", roots).AddComponent<VungleAdsController>();
			Root("LocalNotifications", roots).AddComponent<LocalNotifications>();
			Controller_DownloadData download = Root("Controller_DownloadData", roots).AddComponent<Controller_DownloadData>();
			Pop_Questions formula = Root("Pop_Questions", roots).AddComponent<Pop_Questions>();
			ShareReward share = Root("ShareReward", roots).AddComponent<ShareReward>();
			EndAnimationPlay endAnimation = Root("EndAnimation", roots).AddComponent<EndAnimationPlay>();
			ScreenManager screens = Root("ScreenManager", roots).AddComponent<ScreenManager>();
			Background_ClassRoom classRoom = Root("Background_ClassRoom", roots).AddComponent<Background_ClassRoom>();

			// Prefabs the scripts instantiate (kept under an inactive holder, as assets are never in play).
			GameObject prefabs = new GameObject("Prefabs");
			prefabs.SetActive(false);
			GameObject chancePrefab = Child("Chance", prefabs);
			chancePrefab.AddComponent<Image>();
			chancePrefab.AddComponent<ChildChance>();
			GameObject noticePrefab = Child("TextNotice", prefabs);
			noticePrefab.AddComponent<Image>();
			Child("TextNoticeText", noticePrefab).AddComponent<Text>();

			GameObject canvas = Root("Canvas", roots);
			canvas.AddComponent<Canvas>();
			screens.canvas = new[] { canvas.AddComponent<CanvasScaler>() };

			// Always on screen: the heart countdown (TimeManager finds these by name every second), the answer
			// timer, the character and the power-up bar.
			GameObject header = Child("Header", canvas);
			Child("textTimeToWait", header).AddComponent<Text>();
			Child("Background_TimeWait", header).AddComponent<Image>();
			Btn("HeartVideo", header, heartVideo.PopVungle);

			GameObject timeLeft = Child("TimeLeft", canvas);
			timeLeft.AddComponent<TimeLeft>().sliderTime = Child("SliderTime", timeLeft).AddComponent<Slider>();
			Child("Seconds", timeLeft).AddComponent<Text>();

			GameObject characterGo = Child("Character", canvas);
			character = characterGo.AddComponent<Character>();
			character.poseTrue = Child("PoseTrue", characterGo, false);
			character.poseFalse = Child("PoseFalse", characterGo, false);
			character.poseTimeOut = Child("PoseTimeOut", characterGo, false);

			GameObject bar = Child("Bar_PowerUp", canvas);
			for (int i = 1; i <= 5; i++) Child("PowerUp_Slot" + i, bar).AddComponent<Image>().color = new Color(1, 1, 1, 0);
			bar.AddComponent<Bar_PowerUp>();

			// Home and end screen (GameManager.endScreen): play, shop, settings, credits, score, share, update.
			GameObject home = Child("HomeScreen", canvas);
			Btn("Play", home, gm.PlayGame);
			Btn("BuyChance", home, qm.BuyChance);
			Toggle music = Tgl("Music", home);
			music.onValueChanged.AddListener(on => audio.MusicOnOff(music));
			Toggle sfx = Tgl("Sfx", home);
			sfx.onValueChanged.AddListener(on => audio.SfxOnOff(sfx));
			Btn("Click", home, audio.ButtonClickedSound);
			Btn("Bell", home, audio.Button_Play_Bell);
			GameObject credit = Btn("@kuis.benarsalah", home, null).gameObject;
			credit.GetComponent<Button>().onClick.AddListener(credit.AddComponent<Credit_Instagram_OpenURL>().Button_CreditName);
			Child("CreditName", credit).AddComponent<Text>();
			score.ParentScore = Child("ParentScore", home, false);
			score.ParentScore.AddComponent<Image>();
			score.ScoreText = Child("ScoreText", score.ParentScore).AddComponent<Text>();
			Btn("Share", home, share.Share);

			GameObject updatePanel = Child("UpdatePanel", home, false);
			update.ButtonUpdate = Btn("ButtonUpdate", home, () => updatePanel.SetActive(true)).gameObject;
			update.ButtonUpdate.GetComponent<Button>().onClick.AddListener(update.LetsDoUpdate);
			update.ButtonUpdate.AddComponent<UpdateButton>();
			update.ButtonUpdate.SetActive(false);
			update.InfoUpdate = Child("InfoUpdate", updatePanel).AddComponent<Text>();
			download.progressBar = Child("DownloadProgress", updatePanel).AddComponent<Slider>();
			GameObject back = Btn("Back", updatePanel, null).gameObject;
			Button_Back backScript = back.AddComponent<Button_Back>();
			backScript.panel = updatePanel;
			back.GetComponent<Button>().onClick.AddListener(backScript.Do_Back);

			// The round (GameManager.playScreen), shown by Play.
			GameObject play = Child("PlayScreen", canvas, false);
			qm.Background_White = Child("Background_White", play);
			qm.Background_White.AddComponent<Image>();
			qm.textLevel = Child("TextLevel", play).AddComponent<Text>();
			qm.TextQuestions = Child("TextQuestions", play).AddComponent<Text>();
			formula.TextQuestions = qm.TextQuestions;
			qm.trueButton = Btn("True", play, null).gameObject;
			qm.trueButton.tag = "True";
			qm.trueButton.GetComponent<Button>().onClick.AddListener(() => qm.AnswerButton(qm.trueButton.transform));
			qm.falseButton = Btn("False", play, null).gameObject;
			qm.falseButton.tag = "False";
			qm.falseButton.GetComponent<Button>().onClick.AddListener(() => qm.AnswerButton(qm.falseButton.transform));
			qm.continueButton = Btn("Continue", play, qm.NextQuestion).gameObject;
			qm.ParentChance = Child("ParentChance", play);
			qm.ChildPrefab = chancePrefab;
			qm.questionSymbol = Child("QuestionSymbol", play);
			qm.trueSymbol = Child("TrueSymbol", play, false);
			qm.falseSymbol = Child("FalseSymbol", play, false);
			qm.timeOutSymbol = Child("TimeOutSymbol", play, false);
			qm.shareReward = share;
			qm.EndAnimation = endAnimation;
			qm.allQuestion = source;
			share.shareTrue = Child("ShareTrue", play, false);
			share.shareFalse = Child("ShareFalse", play, false);
			powerUps.buttonPowerUp = Btn("PowerUp", play, null).gameObject;
			powerUps.buttonPowerUp.AddComponent<Button_PowerUp>();
			powerUps.buttonPowerUp.SetActive(false);
			GameObject cheat = Btn("Cheat", play, null).gameObject;
			cheat.GetComponent<Button>().onClick.AddListener(cheat.AddComponent<Button_Cheat>().Do_Cheat);
			Child("CheatLabel", cheat).AddComponent<Text>();
			endAnimation.transition = Child("Transition", canvas, false);

			gm.playScreen = play;
			gm.endScreen = home;

			// One more chance for a rewarded video, offered once per game when the chances run out.
			chanceOffer.popUpOffer = Child("ChanceOffer", canvas, false);
			Btn("WatchVideo", chanceOffer.popUpOffer, chanceOffer.WatchVideo);
			Btn("Decline", chanceOffer.popUpOffer, chanceOffer.Decline);

			classRoom.background_ClassRoom_obj = Child("ClassRoom", canvas, false);
			notice.textNotice = noticePrefab;

			// Sounds and jingles (blank clips).
			audio.ButtonClicked = Child("ButtonClicked", audio.gameObject).AddComponent<AudioSource>();
			audio.MusicBackground = Child("MusicBackground", audio.gameObject).AddComponent<AudioSource>();
			audio.BellSound = Resources.Load<AudioClip>("Audio/Bell");
			evolve.SoundEvolve = Child("SoundEvolve", evolve.gameObject).AddComponent<AudioSource>();
			audio.sfx = new[] { audio.ButtonClicked, evolve.SoundEvolve };
			clips.AudioQuestion = Resources.Load<AudioClip>("Audio/Question");
			clips.AudioAnswerCorrect = Resources.Load<AudioClip>("Audio/AnswerCorrect");
			clips.AudioAnswerWrong = Resources.Load<AudioClip>("Audio/AnswerWrong");
		}

		/// <summary>The question pack the Player.IO stand-in's BigDB serves (table Questions, index byVersion): version 1, three questions.</summary>
		static void SeedQuestionPack()
		{
			string[,] questions = {
				{ "101", "Gunung tertinggi di Pulau Jawa adalah Gunung Semeru.", "True", "Puncak Mahameru di Gunung Semeru tingginya 3.676 meter." },
				{ "102", "Danau Toba terletak di Pulau Kalimantan.", "False", "Danau Toba terletak di Sumatera Utara." },
				{ "103", "Bendera Indonesia berwarna merah dan putih.", "True", "Sang Saka Merah Putih dikibarkan pertama kali pada 17 Agustus 1945." },
			};
			DatabaseObject pack = new DatabaseObject();
			pack.Set("version", 1);
			pack.Set("date", new DateTime(2020, 1, 1, 0, 0, 0, DateTimeKind.Utc));
			pack.Set("questionsCount", questions.GetLength(0));
			for (int i = 0; i < questions.GetLength(0); i++)
			{
				DatabaseObject q = new DatabaseObject();
				q.Set("id", int.Parse(questions[i, 0]));
				q.Set("questions", questions[i, 1]);
				q.Set("tag", questions[i, 2]);
				q.Set("additionalText", questions[i, 3]);
				pack.Set("questions_" + i, q);
			}
			// BigDB lives for the process: a second build finds the pack there already (the error is ignored).
			new BigDB().CreateObject("Questions", "Online_Questions_1", pack, null, null);
		}

		// ---- building blocks ----

		/// <summary>A root object, inactive until the whole scene is wired.</summary>
		static GameObject Root(string name, List<GameObject> roots)
		{
			GameObject go = new GameObject(name);
			go.SetActive(false);
			roots.Add(go);
			return go;
		}

		static GameObject Child(string name, GameObject parent, bool active = true)
		{
			GameObject go = new GameObject(name);
			go.transform.SetParent(parent.transform);
			if (!active) go.SetActive(false);
			return go;
		}

		static Button Btn(string name, GameObject parent, UnityAction onClick)
		{
			Button button = Child(name, parent).AddComponent<Button>();
			button.gameObject.AddComponent<Image>();
			if (onClick != null) button.onClick.AddListener(onClick);
			return button;
		}

		static Toggle Tgl(string name, GameObject parent)
		{
			Toggle toggle = Child(name, parent).AddComponent<Toggle>();
			toggle.isOn = true;
			return toggle;
		}
	}
}
