/*
 * Follows question packs from the server table into the two pools: the update button stores a
 * newer pack and fills the new pool, new questions are drawn first, and once all are seen they
 * merge into the old pool, surviving quits and background kills. WithPack2Over1 prepares a saved
 * pack 1 plus a newer pack 2 on the server and removes pack 2 afterwards, because BigDB's tables
 * are static and shared by every test in the process.
 */
using System.Collections.Generic;
using System.Reflection;
using PlayerIOClient;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Question packs (Player.IO stand-in, table Questions: the start seeds pack 1 with three questions) and the two pools.</summary>
	public class GamePoolTests : GameTest
	{
		static readonly string[] Pack1 = {
			"Gunung tertinggi di Pulau Jawa adalah Gunung Semeru.",
			"Danau Toba terletak di Pulau Kalimantan.",
			"Bendera Indonesia berwarna merah dan putih.",
		};

		/// <summary>
		/// Both properties read the singleton on every access, so after a Restart they show the
		/// lists of the newly started scene.
		/// </summary>
		static List<Questions> NewPool { get { return SourceQuestions.instance.TheQuestionsNew; } }
		static List<Questions> OldPool { get { return SourceQuestions.instance.TheQuestionsOld; } }

		[Fact]
		public void G8_UpdateButtonAppliesTheNewerPackToTheNewPool()
		{
			Start("game");
			Assert.True(Host.Press("ButtonUpdate"));
			// The total is the 30 built-in questions plus the pack's 3; the old pool stays at 30
			// until the pack merges.
			Assert.Equal("Mendapat : 3 soal baru\nJumlah soal : 33 soal", Shown("InfoUpdate"));
			Assert.Equal(1, ES2.Load<int>("myVersion"));
			Assert.Contains(Pack1[1], ES2.Load<string>("update_v1"));
			Assert.Equal(Pack1, NewPool.ConvertAll(q => q.questions));
			Assert.Equal(30, OldPool.Count);
		}

		[Fact]
		public void G3_NewQuestionsComeFirstWithoutRepeatsAcrossRestartsThenMergeIntoTheOldPool()
		{
			Start("game");
			Host.Press("ButtonUpdate");
			Host.Press("Play");
			List<string> seen = new List<string>();
			int correct = 0;
			// Plays until a pack question has been shown once, or 10 answers at most; Next is
			// skipped before the first answer because Play already shows a question.
			while (seen.Count == 0 && correct < 10)
			{
				if (correct > 0) Next();
				if (System.Array.IndexOf(Pack1, Shown("TextQuestions")) >= 0) seen.Add(Shown("TextQuestions"));
				Answer(true);
				correct++;
			}
			// After the restart the correct count is unchanged and the new pool is rebuilt with
			// all 3 pack questions, including the one already shown.
			Restart();
			Assert.Equal(correct, (int)QM.AllCorrectAnswer);
			Assert.Equal(3, NewPool.Count);

			Host.Press("Play");
			int draws = 0;
			while (NewPool.Count > 0 && draws < 10)
			{
				// The first pass reads the question Play already shows without answering it.
				if (draws++ > 0) { Answer(true); Next(); }
				string q = Shown("TextQuestions");
				if (System.Array.IndexOf(Pack1, q) >= 0) { Assert.DoesNotContain(q, seen); seen.Add(q); }
			}
			// The already-seen question never came back, so the other two bring seen to 3, and the
			// old pool grows to 30 + 3.
			Assert.Equal(3, seen.Count);
			Assert.Equal(33, OldPool.Count);

			// A pause followed by a reset with no quit message; the merged pool must already be
			// saved by then, since the next start finds 33 old questions and no new ones.
			UnityHost.SendMessageToAll("OnApplicationPause", true);
			UnityHost.Reset(); // killed in the background: no quit
			Start("game");
			Assert.Empty(NewPool);
			Assert.Equal(33, OldPool.Count);

			Restart(); // the pack stays in the old pool and is not offered again
			// Version 1 is already stored, so no update is offered.
			Assert.False(Active("ButtonUpdate"));
			Assert.Empty(NewPool);
			Assert.Equal(33, OldPool.Count);
		}

		/// <summary>
		/// Pack 1 applied in an earlier run (saved as UpdatePlayerIO saves it; alreadyPop: its new questions all
		/// seen), pack 2 (two questions) newer on the server for the duration of the test.
		/// </summary>
		void WithPack2Over1(bool alreadyPop, System.Action test)
		{
			ES2.Save(1, "myVersion");
			ES2.Save(alreadyPop, "alreadyPopAllNewQuestions");
			// Stores pack 1 in the same JSON form the update saves, with server ids 101 to 103, so
			// the start reads it as applied.
			ES2.Save("[{\"id\":101,\"questions\":\"" + Pack1[0] + "\",\"tag\":\"True\",\"additionalText\":\"\"},"
				+ "{\"id\":102,\"questions\":\"" + Pack1[1] + "\",\"tag\":\"False\",\"additionalText\":\"\"},"
				+ "{\"id\":103,\"questions\":\"" + Pack1[2] + "\",\"tag\":\"True\",\"additionalText\":\"\"}]", "update_v1");
			DatabaseObject pack = new DatabaseObject().Set("version", 2).Set("questionsCount", 2);
			for (int i = 0; i < 2; i++)
				pack.Set("questions_" + i, new DatabaseObject().Set("id", 201 + i).Set("questions", "Soal baru " + i).Set("tag", "True").Set("additionalText", ""));
			new BigDB().CreateObject("Questions", "Online_Questions_2", pack, null, null);
			// The finally removes pack 2 even when the test fails, so later tests see only pack 1
			// on the server.
			try { test(); }
			finally { RemovePack2(); }
		}

		/// <summary>BigDB lives for the process: takes pack 2 away again for the other tests.</summary>
		static void RemovePack2()
		{
			// Reads BigDB's private static table map by reflection; Remove on a key that isn't
			// there returns false instead of throwing.
			var tables = (Dictionary<string, Dictionary<string, DatabaseObject>>)typeof(BigDB)
				.GetField("tables", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			tables["Questions"].Remove("Online_Questions_2");
		}

		[Fact]
		public void ASecondPackGoesToTheNewPoolWithoutDuplicatingTheFirst()
		{
			WithPack2Over1(true, () =>
			{
				Start("game");
				Assert.Equal(33, OldPool.Count);
				Assert.True(Host.Press("ButtonUpdate"));
				Assert.Equal("Mendapat : 2 soal baru\nJumlah soal : 35 soal", Shown("InfoUpdate"));
				Assert.Equal(new[] { "Soal baru 0", "Soal baru 1" }, NewPool.ConvertAll(q => q.questions));

				Host.Press("Play"); // once both are seen, both packs load into the old pool, ids following its order
				for (int n = 0; NewPool.Count > 0 && n < 10; n++) { Answer(true); Next(); }
				Restart();
				Assert.Equal(35, OldPool.Count);
				// The merged entries are renumbered 30 to 34 after the 30 built-in questions, not
				// given the server ids 101 to 103 or 201 and 202.
				Assert.Equal(new[] { 30, 31, 32, 33, 34 }, OldPool.GetRange(30, 5).ConvertAll(q => q.id));
			});
		}

		[Fact]
		public void APackAppliedAfterTheNewPoolRanOutIsDrawnAsNew()
		{
			WithPack2Over1(false, () =>
			{
				Start("game");
				Host.Press("Play");
				for (int n = 0; NewPool.Count > 0 && n < 10; n++) { Answer(true); Next(); }
				Assert.Equal(33, OldPool.Count);
				// Two wrong answers end the round, and Decline turns down the video offer, so the
				// update is applied between rounds without a restart.
				for (int i = 0; i < 2; i++) { Answer(false); Next(); }
				Host.Press("Decline");
				Assert.True(Host.Press("ButtonUpdate"));
				Host.Press("Play");
				bool drawn = false;
				for (int n = 0; !drawn && n < 5; n++)
				{
					if (n > 0) { Answer(true); Next(); }
					drawn = Shown("TextQuestions").StartsWith("Soal baru");
				}
				Assert.True(drawn, "the new pack's questions are drawn about 80 % of the time");
			});
		}

		[Fact]
		public void G17_UploadedPackIsOfferedAsAnUpdateAndEntersTheNewPool()
		{
			Start("game");
			try
			{
				UpdatePlayerIO.instance.CreateDBFromJson("Questions", "Update Questions/Questions_v2");
				Host.Step();
				Restart();
				Assert.True(Host.Press("ButtonUpdate"));
				// Six new questions on top of the 30 built-in ones give 36; pack 1 was never
				// applied in this run.
				Assert.Equal("Mendapat : 6 soal baru\nJumlah soal : 36 soal", Shown("InfoUpdate"));
				Assert.Contains("Pulau Bali terletak di sebelah barat Pulau Jawa.", NewPool.ConvertAll(q => q.questions));
			}
			finally { RemovePack2(); }
		}

		[Fact]
		public void G9_UploadToolWritesTheQuestionsObjectToBigDB()
		{
			Start("question-upload");
			Assert.Contains("Database Object creation complete : Online1-1", Log);
			DatabaseObject stored = null;
			// The load only calls back during a frame, so stored is read after Host.Step; the
			// dotted key reads a nested field.
			new BigDB().Load("Questions", "Online1-1", o => stored = o, null);
			Host.Step();
			Assert.Equal("JAKARTA", stored.GetString("word0.answer"));
			Assert.Equal(1, stored.GetInt("questions"));
		}
	}
}
