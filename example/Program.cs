using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Fentaza.Framework;

namespace Example
{
	/// <summary>
	/// dotnet run --project example -- &lt;scene&gt; [data folder]
	/// Builds the scene, then reads commands from standard input until its end, printing what the screen shows:
	///   press &lt;name&gt;          a shown Button/Toggle by object name or path, or a GUI button by its label
	///   type &lt;name&gt; &lt;text&gt;    into a shown InputField (or TTInputField) by object name or path
	///   wait &lt;seconds&gt;        let game time pass
	///   fbuser &lt;id&gt; [friends] the Facebook player from now on (and their friends' ids)
	///   pause | resume        the app goes to the background / comes back
	///   restart               the app quits and starts again (same data folder and server)
	///   call &lt;what&gt; [arg]     a start no screen of the scene reaches (see Call)
	/// At the end of input the app quits (OnApplicationQuit).
	/// </summary>
	public static class Program
	{
		static string scene;

		public static int Main(string[] args)
		{
			if (args.Length < 1 || Array.IndexOf(Scenes.Names, args[0]) < 0)
			{
				Console.Error.WriteLine("usage: dotnet run --project example -- <" + string.Join("|", Scenes.Names) + "> [data folder]");
				return 2;
			}
			Scenes.Setup(args.Length > 1 ? args[1] : null);
			scene = args[0];
			Scenes.Build(scene);
			Host host = new Host();
			host.Step();

			string line;
			while ((line = Console.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				Console.WriteLine("> " + line);
				try { Run(host, line); }
				catch (Exception e) { Console.WriteLine("(" + line + ": " + e.Message + ")"); }
			}
			UnityHost.SendMessageToAll("OnApplicationQuit");
			return 0;
		}

		static void Run(Host host, string line)
		{
			string[] words = line.Split(new[] { ' ' }, 2);
			string rest = words.Length > 1 ? words[1].Trim() : "";
			switch (words[0])
			{
				case "press": host.Press(rest); break;
				case "type":
					string[] field = rest.Split(new[] { ' ' }, 2);
					host.Type(field[0], field.Length > 1 ? field[1] : "");
					break;
				case "wait": host.Wait(float.Parse(rest, CultureInfo.InvariantCulture)); break;
				case "fbuser":
					string[] ids = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
					Scenes.SetFacebookUser(ids[0], ids[1..]);
					break;
				case "pause":
					UnityHost.SendMessageToAll("OnApplicationFocus", false);
					UnityHost.SendMessageToAll("OnApplicationPause", true);
					host.Step();
					break;
				case "resume":
					UnityHost.SendMessageToAll("OnApplicationPause", false);
					UnityHost.SendMessageToAll("OnApplicationFocus", true);
					host.Step();
					break;
				case "call":
					Call(rest);
					host.Step();
					break;
				case "restart":
					// The app quits and starts again: same data folder, same server.
					UnityHost.SendMessageToAll("OnApplicationQuit");
					UnityHost.Reset();
					Scenes.Build(scene);
					host.Step();
					break;
				default: Console.WriteLine("(unknown command: " + words[0] + ")"); break;
			}
		}

		/// <summary>
		/// Starts of jobs that no button of the scenes reaches: the game's ad calls and screen-state broadcast,
		/// the web view message parser, the quiz pack uploader, and the SDK calls the demo has no button for.
		/// </summary>
		static void Call(string what)
		{
			string[] words = what.Split(new[] { ' ' }, 2);
			string arg = words.Length > 1 ? words[1] : "";
			switch (words[0])
			{
				case "Ads.Call_Banner": Ads.Call_Banner(); break;
				case "Ads.Call_Interstitial": Ads.Call_Interstitial(); break;
				case "Ads.Call_Interstitial_Chartboost": Ads.Call_Interstitial_Chartboost(); break;
				case "Ads.Call_VideoAds": Ads.Call_VideoAds(); break;
				case "Ads.Destroy_Banner": Ads.Destroy_Banner(); break;
				case "Set_Screen":
					Controller_StateScreen.Set_Screen((Controller_StateScreen.CurrentState)Enum.Parse(typeof(Controller_StateScreen.CurrentState), arg));
					break;
				case "UniWebViewMessage":
					UniWebViewMessage message = new UniWebViewMessage(arg);
					List<string> pairs = new List<string>();
					foreach (KeyValuePair<string, string> pair in message.args) pairs.Add(pair.Key + "=" + pair.Value);
					Console.WriteLine("scheme: " + message.scheme + ", path: " + message.path + ", args: " + string.Join(", ", pairs));
					break;
				case "Reward.ShowView": FentazaSDK.Reward.ShowView(); break;
				case "Notification.Click": // the device reports a tap on a scheduled local notification
					((TTNativeNotification)UnityEngine.Object.FindObjectOfType<FentazaSDK>().nativeNotification).Click(int.Parse(arg));
					break;
				case "Matchmaking.GetMatches":
					FentazaSDK.Matchmaking.GetMatches(arg, matches => Console.WriteLine("Matches : " + (matches == null ? "failed" : matches.Count.ToString())));
					break;
				case "Matchmaking.SubmitMatchScore":
					FentazaSDK.Matchmaking.SubmitMatchScore(int.Parse(arg), () => Console.WriteLine("End match view closed"));
					break;
				case "UpdatePlayerIO.CreateDBFromJson": // the quiz pack uploader, into the table the game reads
					UpdatePlayerIO.instance.CreateDBFromJson("Questions", arg);
					break;
				default: Console.WriteLine("(unknown call: " + words[0] + ")"); break;
			}
		}
	}
}
