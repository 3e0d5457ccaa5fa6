using System;
using System.IO;
using Example;
using Xunit;

namespace Game.Tests
{
	/// <summary>
	/// A scene test for the jobs whose only trace is what the code and the stand-ins print (Log).
	/// </summary>
	public abstract class MiscTest : SceneTest
	{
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
	}
}
