// Stand-in for the Facebook Unity SDK (global FB, FBResult and delegates, Facebook.HttpMethod): a plain
// stand-in. The player is whoever the static settings FB.TestUserId / FB.TestAccessToken name (so two runs can
// be two players), their friends are FB.TestFriendIds; every answer comes on a later frame
// (UnityEngine.UnityHost.Post), and posts, invites and requests are printed and kept in FB.TestLog. As the SDK keeps its
// token on the device, a login is kept in the data folder and restored by Init after a restart (UnityHost.Reset).
using System.Collections.Generic;
using System.IO;
using System.Text;
using Facebook;
using UnityEngine;

namespace Facebook
{
	public enum HttpMethod { GET, POST }
}

public delegate void FacebookDelegate(FBResult result);
public delegate void InitDelegate();
public delegate void HideUnityDelegate(bool isGameShown);

public class FBResult
{
	public FBResult(string text, string error = null)
	{
		Text = text;
		Error = error;
	}

	public string Text { get; private set; }
	public string Error { get; private set; }
}

public static class FB
{
	/// <summary>The Facebook user id that Login gives; null or empty = the player cancels the login.</summary>
	public static string TestUserId = "1000000000000001";
	/// <summary>The access token that Login gives.</summary>
	public static string TestAccessToken = "test-facebook-access-token";
	/// <summary>The user ids "/me/friends?installed=1" answers (each named "Player &lt;id&gt;").</summary>
	public static string[] TestFriendIds = new string[0];
	/// <summary>What was posted, invited or requested, one line each ("feed ...", "apprequest ...", "api POST ... [url ...] [image n bytes]").</summary>
	public static readonly List<string> TestLog = new List<string>();

	static int nextId;

	public static bool IsInitialized { get; private set; }
	public static bool IsLoggedIn { get; private set; }
	public static string UserId { get; private set; }
	public static string AccessToken { get; private set; }

	static string SavedLogin { get { return Path.Combine(UnityHost.DataPath, "facebook-login.txt"); } }

	static FB()
	{
		UnityHost.Resetting += () => { IsInitialized = IsLoggedIn = false; UserId = AccessToken = null; };
	}

	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
	{
		Debug.Log("[Facebook stand-in] Init");
		Later(() =>
		{
			IsInitialized = true;
			if (File.Exists(SavedLogin))
			{
				string[] saved = File.ReadAllLines(SavedLogin);
				IsLoggedIn = true;
				UserId = saved[0];
				AccessToken = saved[1];
			}
			if (onInitComplete != null)
				onInitComplete();
		});
	}

	public static void Login(string scope = "", FacebookDelegate callback = null)
	{
		Debug.Log("[Facebook stand-in] Login " + scope);
		Later(() =>
		{
			FBResult result;
			if (string.IsNullOrEmpty(TestUserId))
			{
				result = new FBResult("{\"is_logged_in\":false}", "User cancelled login");
			}
			else
			{
				IsLoggedIn = true;
				UserId = TestUserId;
				AccessToken = TestAccessToken;
				Directory.CreateDirectory(UnityHost.DataPath);
				File.WriteAllLines(SavedLogin, new[] { UserId, AccessToken });
				result = new FBResult("{\"is_logged_in\":true,\"user_id\":" + Quote(UserId) + ",\"access_token\":" + Quote(AccessToken) + "}");
			}
			if (callback != null)
				callback(result);
		});
	}

	public static void Logout()
	{
		Debug.Log("[Facebook stand-in] Logout");
		IsLoggedIn = false;
		UserId = null;
		AccessToken = null;
		if (File.Exists(SavedLogin)) File.Delete(SavedLogin);
	}

	/// <summary>
	/// Graph API: "/me" and "/me/friends" (GET) answer from the settings; a POST ("/me/feed", "/me/photos", ...)
	/// is recorded with its message, URL and image byte count and answers a new id, but a "/me/photos" post with
	/// neither an image nor a URL answers an error, as the Graph API does; anything else answers an error. The form's
	/// "image" binary data is the post's image.
	/// </summary>
	public static void API(string query, HttpMethod method, FacebookDelegate callback = null, WWWForm form = null)
	{
		Dictionary<string, string> formData = form != null ? form.fields : new Dictionary<string, string>();
		byte[] image = form != null && form.binaryData.ContainsKey("image") ? form.binaryData["image"] : null;
		string carried = method != HttpMethod.POST ? "" : (formData.ContainsKey("message") ? " " + formData["message"] : "")
			+ (formData.ContainsKey("url") ? " url " + formData["url"] : "") + (image != null ? " image " + image.Length + " bytes" : "");
		Debug.Log("[Facebook stand-in] API " + method + " " + query + carried);
		string path = query.Split('?')[0];
		if (method == HttpMethod.POST)
			TestLog.Add("api POST " + query + carried);
		Later(() =>
		{
			FBResult result;
			if (!IsLoggedIn)
				result = new FBResult("{\"error\":{\"message\":\"not logged in\"}}", "not logged in");
			else if (method == HttpMethod.POST && path == "/me/photos" && image == null && !formData.ContainsKey("url"))
				result = new FBResult("{\"error\":{\"message\":\"(#324) Requires upload file\"}}", "(#324) Requires upload file");
			else if (method == HttpMethod.POST)
				result = new FBResult("{\"id\":" + Quote(NewId()) + "}");
			else if (path == "/me/friends")
				result = new FBResult(Friends());
			else if (path == "/me")
				result = new FBResult("{\"id\":" + Quote(UserId) + ",\"name\":" + Quote("Player " + UserId) + "}");
			else
				result = new FBResult("{\"error\":{\"message\":\"unknown path\"}}", "unknown path " + path);
			if (callback != null)
				callback(result);
		});
	}

	public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "", string linkDescription = "",
		string picture = "", string mediaSource = "", string actionName = "", string actionLink = "", string reference = "",
		Dictionary<string, string[]> properties = null, FacebookDelegate callback = null)
	{
		string line = "feed " + linkName + " " + linkDescription + " " + link + " " + picture;
		Debug.Log("[Facebook stand-in] " + line);
		TestLog.Add(line);
		Later(() =>
		{
			if (callback != null)
				callback(IsLoggedIn ? new FBResult("{\"id\":" + Quote(NewId()) + "}") : new FBResult("{}", "not logged in"));
		});
	}

	/// <summary>Invites and item requests: sent to `to`, or to every FB.TestFriendIds when `to` is null.</summary>
	public static void AppRequest(string message, string[] to = null, List<object> filters = null, string[] excludeIds = null,
		int? maxRecipients = null, string data = "", string title = "", FacebookDelegate callback = null)
	{
		string[] recipients = to ?? TestFriendIds ?? new string[0];
		string line = "apprequest " + message + " to " + string.Join(",", recipients) + (string.IsNullOrEmpty(data) ? "" : " data " + data);
		Debug.Log("[Facebook stand-in] " + line);
		TestLog.Add(line);
		Later(() =>
		{
			if (callback == null)
				return;
			if (!IsLoggedIn)
			{
				callback(new FBResult("{}", "not logged in"));
				return;
			}
			var text = new StringBuilder("{\"request\":" + Quote(NewId()) + ",\"to\":[");
			for (int i = 0; i < recipients.Length; i++)
				text.Append(i == 0 ? "" : ",").Append(Quote(recipients[i]));
			callback(new FBResult(text.Append("]}").ToString()));
		});
	}

	static string Friends()
	{
		var text = new StringBuilder("{\"data\":[");
		string[] ids = TestFriendIds ?? new string[0];
		for (int i = 0; i < ids.Length; i++)
			text.Append(i == 0 ? "" : ",").Append("{\"id\":" + Quote(ids[i]) + ",\"name\":" + Quote("Player " + ids[i]) + "}");
		return text.Append("]}").ToString();
	}

	static string NewId()
	{
		return UserId + "_" + (++nextId);
	}

	static string Quote(string s)
	{
		return System.Text.Json.JsonSerializer.Serialize(s);
	}

	static void Later(System.Action action)
	{
		UnityHost.Post(action);
	}
}
