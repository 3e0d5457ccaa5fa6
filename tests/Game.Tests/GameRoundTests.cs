/*
 * Provides the quiz helpers every game test shares (finding shown text, answering right or wrong,
 * continuing past an evolution, restarting on the same data folder) and uses them to play whole
 * rounds. The rounds check answer judging, the time-out, chances and the one-time video offer,
 * evolution after ten correct answers, power-up slots, and the score shown at the end. Answer must
 * follow a shown question, and Next must follow an answer.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// <summary>The quiz scene and what a player does in it.</summary>
	public abstract class GameTest : SceneTest
	{
		protected static readonly Color Black = new Color(0, 0, 0, 1);

		protected static QuestionsManager QM { get { return QuestionsManager.instance; } }

		/// <summary>The text an active Text object with that name (or "parent/name") shows.</summary>
		protected static string Shown(string path)
		{
			foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
				if (t.isActiveAndEnabled && (t.name == path || t.transform.parent != null && t.transform.parent.name + "/" + t.name == path)) return t.text;
			return null;
		}

		/// <summary>
		/// GameObject.Find returns only active objects, so false means either missing or inactive.
		/// </summary>
		protected static bool Active(string name) { return GameObject.Find(name) != null; }

		/// <summary>Waits for the answer buttons to take presses, then presses the right or the wrong one.</summary>
		protected void Answer(bool right)
		{
			Host.Wait(0.6f);
			// The 0.6 s wait covers the time when presses are ignored. The button is picked from
			// the question's tag: a tag of "False" with right false gives false == false, so True,
			// the wrong answer, is pressed.
			Assert.True(Host.Press((QM.randomQ.tag == "True") == right ? "True" : "False"));
		}

		/// <summary>Continue to the next question (once an evolution has played).</summary>
		protected void Next()
		{
			// Waits at most 10 × 0.5 s = 5 s while an evolution plays, because Continue doesn't
			// advance during it.
			for (int i = 0; Character.instance.evolve && i < 10; i++) Host.Wait(0.5f);
			Assert.True(Host.Press("Continue"));
		}

		/// <summary>The app quits and starts again on the same data folder.</summary>
		protected void Restart()
		{
			UnityHost.SendMessageToAll("OnApplicationQuit");
			UnityHost.Reset();
			// Points the new engine back at this test's folder, so the saved data from before the
			// quit is read again.
			UnityHost.DataPath = DataPath;
			Start("game");
		}
	}

	public class GameRoundTests : GameTest
	{
		[Fact]
		public void G1_RoundShowsQuestionsJudgesAnswersAndEndsAtZeroChances()
		{
			Start("game");
			Assert.True(Host.Press("Play"));
			string question = Shown("TextQuestions");
			Assert.Contains(SourceQuestions.instance.TheQuestionsOld, q => q.questions == question);

			Answer(true);
			// A correct answer adds the fact text under the question.
			Assert.Equal(question + "\n\nFaktanya :\n" + QM.randomQ.additionalText, Shown("TextQuestions"));
			Assert.Equal(1, (int)QM.AllCorrectAnswer);
			Assert.True(Host.Press("Continue"));
			Answer(false);
			Assert.Equal(1, (int)QM.AllWrongAnswer);
			Assert.True(Host.Press("Continue"));
			Answer(false);
			Assert.True(Host.Press("Continue"));
			Assert.True(Host.Press("Decline")); // the one-time video offer

			Assert.False(Active("PlayScreen"));
			Assert.True(Active("HomeScreen"));
			Assert.Equal("1", Shown("ScoreText"));
			// Ten correct answers evolve the character, so one correct answer leaves 9.
			Assert.Equal("9 JAWABAN BENAR UNTUK BERUBAH.", Shown("FrameNoticeCharacterEvolve/TextNoticeText"));
		}

		[Fact]
		public void G2_TimeOutAtFiveSecondsCountsAsWrongAndAnEarlyPressIsIgnored()
		{
			Start("game");
			Host.Press("Play");
			Host.Press("True"); // too early: the question is still opening
			// The time-out lands between 4.8 s and 5.2 s after Play; the early press changed
			// nothing.
			Host.Wait(4.8f);
			Assert.True(Active("True"));
			Host.Wait(0.4f);
			Assert.False(Active("True"));
			Assert.Equal("Sayang sekali, lain kali jawab dengan cepat ya :)", Shown("TextQuestions"));
			Assert.True(Active("TimeOutSymbol"));
			Assert.Equal(1, (int)QM.AllWrongAnswer);
		}

		[Fact]
		public void G4_BoughtChancesSurviveRestartVideoGivesOneMoreAndLastChanceEnds()
		{
			Start("game");
			Host.Press("BuyChance");
			Assert.Equal(5, ES2.Load<int>("Chance"));
			Restart();
			Host.Press("Play");
			Image[] icons = GameObject.Find("ParentChance").GetComponentsInChildren<Image>();
			Assert.Equal(5, icons.Length);
			for (int i = 0; i < 5; i++)
			{
				Answer(false);
				// Icons go dark from the last one back: at i = 0 icons[4] turns black, and
				// icons[0] stays white until the fifth wrong answer.
				Assert.Equal(Black, icons[4 - i].color);
				Assert.Equal(i < 4 ? Color.white : Black, icons[0].color);
				Next();
			}
			// Watching the video restores one chance, and the offer closes.
			Assert.True(Host.Press("WatchVideo"));
			Host.Wait(0.2f);
			Assert.Contains("[Unity Ads stand-in] video shown", Log);
			Assert.False(Active("ChanceOffer"));
			Assert.Equal(Color.white, icons[0].color);
			Answer(false);
			Next();
			Assert.False(Active("ChanceOffer")); // offered once per game
			Assert.True(Active("HomeScreen"));
		}

		[Fact]
		public void G5_CheatEvolvesSavesTheFormAndTriggersTheAchievement()
		{
			Start("game");
			Host.Press("Play");
			Host.Wait(0.6f);
			Assert.True(Host.Press("Cheat"));
			Assert.Equal(1, Character.instance.levelEvolve);
			Assert.Equal(1, ES2.Load<int>("levelEvolve"));
			Assert.Contains("[ Fentaza SDK ] Trigger Achievement", Log);
			Assert.Equal("Please log in to redeem your reward.", Shown("messageText")); // the SDK's toast for a guest
		}

		[Fact]
		public void EvolveTakesTenCorrectAnswersAndHoldsTheNextQuestionWhileItPlays()
		{
			Start("game");
			Host.Press("Play");
			for (int i = 1; i <= 10; i++)
			{
				// Checked before each answer, so the level stays 0 through nine correct answers
				// and becomes 1 only on the tenth.
				Assert.Equal(0, Character.instance.levelEvolve);
				Answer(true);
				if (i < 10) Next();
			}
			Assert.Equal(1, Character.instance.levelEvolve);
			// Pressed while the evolution plays, Continue leaves the answered question showing;
			// Next then waits for the evolution to finish.
			Host.Press("Continue");
			Assert.True(Active("TrueSymbol")); // still the answered question
			Next();
			Assert.True(Active("True"));
		}

		[Fact]
		public void G6_CorrectAnswerFillsAPowerUpSlotAndThePowerUpButtonPulses()
		{
			Start("game");
			Image slot = GameObject.Find("PowerUp_Slot1").GetComponent<Image>();
			Assert.Equal(0f, slot.color.a);
			Host.Press("Play");
			Assert.False(Active("PowerUp"));
			Answer(true);
			Assert.Equal(1f, slot.color.a);
			Assert.Equal(0f, GameObject.Find("PowerUp_Slot2").GetComponent<Image>().color.a);
			Next();
			Host.Wait(0.2f);
			Assert.True(Active("PowerUp"));
			// A scale other than one shows the button is pulsing.
			Assert.NotEqual(Vector3.one, GameObject.Find("PowerUp").transform.localScale);
			Answer(false);
			Assert.False(Active("PowerUp"));
		}

		[Fact]
		public void G14_ScoreShowsThisRoundsCorrectAnswers()
		{
			Start("game");
			GameObject second = new GameObject("SecondScore"); // a second pop-up, with its own texts, wakes: it goes, the scene's stays the one shown
			second.SetActive(false);
			Score copy = second.AddComponent<Score>();
			copy.ParentScore = new GameObject("SecondParentScore");
			copy.ParentScore.transform.SetParent(second.transform);
			copy.ParentScore.AddComponent<Image>();
			copy.ScoreText = copy.ParentScore.AddComponent<Text>();
			second.SetActive(true);
			Host.Press("Play");
			// Two right and two wrong answers end the first round with a score of 2; the second
			// round shows 0, so the score isn't added up across rounds.
			for (int i = 0; i < 2; i++) { Answer(true); Next(); }
			for (int i = 0; i < 2; i++) { Answer(false); Next(); }
			Host.Press("Decline");
			Assert.Equal("2", Shown("ScoreText"));
			Host.Press("Play");
			for (int i = 0; i < 2; i++) { Answer(false); Next(); }
			Host.Press("Decline");
			Assert.Equal("0", Shown("ScoreText"));
		}
	}
}
