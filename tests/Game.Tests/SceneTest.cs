using System;
using System.Globalization;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>
	/// Each test gets a fresh engine, stand-ins and backend (Scenes.Setup) with its own data folder (PlayerPrefs, ES2),
	/// and a Host that drives the frame loop as the example does; the screen output is kept in Output, and what the
	/// code and the stand-ins print (Debug and the plain stand-ins write to the console) in Log.
	/// </summary>
	public abstract class SceneTest : IDisposable
	{
		protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		protected readonly StringWriter Output = new StringWriter();
		protected readonly Host Host;
		readonly StringWriter log = new StringWriter();
		readonly TextWriter stdout = Console.Out, stderr = Console.Error;

		protected string Log { get { return log.ToString(); } }

		protected SceneTest()
		{
			TextWriter both = TextWriter.Synchronized(log);
			Console.SetOut(both);
			Console.SetError(both);
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture; // the tests' device speaks English, whatever the machine's LANG
			Directory.CreateDirectory(DataPath);
			Scenes.Setup(DataPath);
			FB.Logout(); // the Facebook stand-in's login is static: no test starts logged in to Facebook
			Host = new Host(Output);
		}

		/// <summary>Builds the scene as the example's start does and runs its first frames.</summary>
		protected GameObject Start(string scene, float seconds = 1f)
		{
			GameObject root = Scenes.Build(scene);
			Host.Wait(seconds);
			return root;
		}

		/// <summary>Presses each button the player sees (object name or GUI label) in turn; fails the test when one isn't shown.</summary>
		protected void Press(params string[] names)
		{
			foreach (string name in names) Assert.True(Host.Press(name), "not shown: " + name + "\n" + Output);
		}

		/// <summary>Runs frames until the condition holds (at most the given game time); returns whether it did.</summary>
		protected bool Until(Func<bool> done, float seconds = 5f)
		{
			for (float t = 0; !done(); t += Host.FrameTime)
			{
				if (t >= seconds) return false;
				Host.Step();
			}
			return true;
		}

		public virtual void Dispose()
		{
			UnityHost.Reset();
			try { Directory.Delete(DataPath, true); } catch (IOException) { }
			Console.SetOut(stdout);
			Console.SetError(stderr);
		}
	}
}
