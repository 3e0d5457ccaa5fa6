using System;
using System.IO;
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
