// Stand-in for the Facebook SDK's older API (FB, FBResult, Facebook.HttpMethod): this machine's user logs
// in; the login and the posted score are kept by Services, and the Graph requests the scripts make are
// answered from them.
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using Facebook;

namespace Facebook
{
	public enum HttpMethod { GET, POST }
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isGameShown);
	public delegate void FacebookDelegate(FBResult result);
}

public class FBResult
{
	public string Text { get; private set; }
	public string Error { get; private set; }

	internal FBResult(string text, string error = null)
	{
		Text = text;
		Error = error;
	}
}

public static class FB
{
	public static bool IsLoggedIn { get; private set; }
	public static string UserId { get { return IsLoggedIn ? Services.Data.UserId : ""; } }
	public static string AppId { get; set; } = "";

	/// <summary>Restores a login kept from an earlier run.</summary>
	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
	{
		IsLoggedIn = Services.Data.FBLoggedIn;
		Services.Later(() => onInitComplete());
	}

	public static void Login(string scope, FacebookDelegate callback)
	{
		// In this stub login succeeds at once and scope is ignored, unlike the Facebook SDK, which
		// shows a login dialog the user may cancel.
		SetLogin(true);
		FBResult result = new FBResult(JsonSerializer.Serialize(new { is_logged_in = true, user_id = UserId }));
		Services.Later(() => callback(result));
	}

	public static void Logout() { SetLogin(false); }

	static void SetLogin(bool on)
	{
		IsLoggedIn = Services.Data.FBLoggedIn = on;
		Services.Save();
	}

	/// <summary>Answers GET .../scores with the kept score and POST /me/scores by keeping one.</summary>
	public static void API(string query, HttpMethod method, FacebookDelegate callback, Dictionary<string, string> formData = null)
	{
		string path = query.Split('?')[0];
		FBResult result;
		if (!IsLoggedIn)
			result = new FBResult(null, "not logged in");
		else if (method == HttpMethod.POST && path == "/me/scores" && formData != null && formData.TryGetValue("score", out string score) && long.TryParse(score, out long value))
		{
			Services.Data.FBScore = value;
			Services.Save();
			result = new FBResult(JsonSerializer.Serialize(new { success = true }));
		}
		else if (method == HttpMethod.GET && path.EndsWith("/scores"))
		{
			long? kept = Services.Data.FBScore;
			object[] data = kept == null ? new object[0] : new object[] { new { score = kept.Value, user = new { id = UserId, name = Services.UserName } } };
			result = new FBResult(JsonSerializer.Serialize(new { data }));
		}
		else
			result = new FBResult(null, "unsupported request: " + method + " " + query);
		Services.Later(() => callback(result));
	}

	public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture,
		string mediaSource, string actionName, string actionLink, string reference, Dictionary<string, string[]> properties, FacebookDelegate callback)
	{
		// In this stub Feed only prints the link and reports a post, unlike the SDK, which opens a
		// share dialog the user may cancel.
		Engine.Out("url: " + link);
		FBResult result = new FBResult("posted: " + linkName + ": " + linkDescription + " " + link);
		Services.Later(() => callback(result));
	}
}
