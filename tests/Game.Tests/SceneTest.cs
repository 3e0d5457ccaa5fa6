using System;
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
	/// and a Host that drives the frame loop as the example does; the screen output is kept in Output.
	/// </summary>
	public abstract class SceneTest : IDisposable
	{
		protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		protected readonly StringWriter Output = new StringWriter();
		protected readonly Host Host;

		protected SceneTest()
		{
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

		public virtual void Dispose()
		{
			UnityHost.Reset();
			try { Directory.Delete(DataPath, true); } catch (IOException) { }
		}
	}
}
