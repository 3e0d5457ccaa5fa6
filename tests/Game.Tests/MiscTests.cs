using System;
using System.IO;
using Example;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// A scene test that also keeps what the code and the stand-ins print (Debug.Log and the plain stand-ins write to
	/// the console) in Log, for the jobs whose only trace is that output.
	/// </summary>
	public abstract class MiscTest : SceneTest
	{
		readonly StringWriter log = new StringWriter();
		readonly TextWriter stdout = Console.Out, stderr = Console.Error;

		protected MiscTest()
		{
			TextWriter both = TextWriter.Synchronized(log);
			Console.SetOut(both);
			Console.SetError(both);
		}

		protected string Log { get { return log.ToString(); } }

		/// <summary>Presses each shown button or GUI button by name or label, in turn.</summary>
		protected void Press(params string[] labels)
		{
			foreach (string label in labels) Assert.True(Host.Press(label), "nothing shown to press: " + label);
		}

		/// <summary>The lines appear in the log in this order.</summary>
		protected void AssertLogged(params string[] lines)
		{
			string all = Log;
			int at = 0;
			foreach (string line in lines)
			{
				int found = all.IndexOf(line, at, StringComparison.Ordinal);
				Assert.True(found >= 0, "not logged (in order): " + line + "\n--- log ---\n" + all);
				at = found + line.Length;
			}
		}

		/// <summary>Runs frames until the condition holds (at most 5 s of game time); returns whether it did.</summary>
		protected bool Until(Func<bool> done)
		{
			for (float t = 0; t < 5f; t += Host.FrameTime, Host.Step())
				if (done()) return true;
			return false;
		}

		/// <summary>
		/// Ann, registered and linked to the Facebook stand-in's player (who has one friend, Bob, also a player), logs in
		/// from the demo's social view: the login view, Facebook, then OK on the success modal.
		/// </summary>
		protected void LogInFromDemo()
		{
			Scenes.SetFacebookUser(FB.TestUserId, BobFacebookId);
			Scenes.Server.RegisterPlayer("ann@mail.example", "secret1", "Ann");
			Scenes.Server.LinkFacebook("ann@mail.example", FB.TestUserId);
			Scenes.Server.RegisterPlayer("bob@mail.example", "secret2", "Bob");
			Scenes.Server.LinkFacebook("bob@mail.example", BobFacebookId);
			Press("SocialFeature", "Show Login View");
			Assert.True(Until(() => Host.Press("loginFacebookButton")), Output.ToString());
			Assert.True(Until(() => Host.Press("okButton")), Output.ToString());
			Assert.True(Until(() => Log.Contains("Login : True")), Log);
			Press("Back");
		}

		protected const string BobFacebookId = "1000000000000002";

		protected int Count(string text)
		{
			int n = 0;
			for (int at = Log.IndexOf(text, StringComparison.Ordinal); at >= 0; at = Log.IndexOf(text, at + text.Length, StringComparison.Ordinal)) n++;
			return n;
		}

		public override void Dispose()
		{
			base.Dispose();
			Console.SetOut(stdout);
			Console.SetError(stderr);
		}
	}
}
