// Stand-in for the Facebook SDK: one stand-in user signs in (FB_STANDIN_USER_ID / FB_STANDIN_TOKEN) with its friends (FB_STANDIN_FRIENDS "id:name,id:name"), no network.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace Facebook
{
	public enum HttpMethod { GET, POST, DELETE }
}

namespace Facebook.MiniJSON
{
	// Objects become Dictionary<string, object>, arrays List<object>, numbers long or double; bad text gives null.
	public static class Json
	{
		public static object Deserialize(string json)
		{
			if (json == null)
				return null;
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(json))
					return ToObject(doc.RootElement);
			}
			catch (JsonException)
			{
				return null;
			}
		}

		static object ToObject(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => ToObject(p.Value));
				case JsonValueKind.Array: return e.EnumerateArray().Select(ToObject).ToList();
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: long l; return e.TryGetInt64(out l) ? (object)l : e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}
	}
}

public class FBResult
{
	public string Error { get; private set; }
	public string Text { get; private set; }

	public FBResult(string text, string error = null)
	{
		Text = text;
		Error = error;
	}
}

public static class FB
{
	public static bool IsInitialized { get; private set; }
	public static bool IsLoggedIn { get; private set; }
	public static string UserId { get; private set; }
	public static string AccessToken { get; private set; }

	static string Setting(string name, string fallback)
	{
		return Environment.GetEnvironmentVariable(name) ?? fallback;
	}

	public static void Init(Action onInitComplete)
	{
		IsInitialized = true;
		onInitComplete();
	}

	/// <summary>
	/// Scope is ignored, and login always succeeds at once with the same user and no dialog; the
	/// SDK can also fail or be cancelled.
	/// </summary>
	public static void Login(string scope, Action<FBResult> callback)
	{
		UserId = Setting("FB_STANDIN_USER_ID", "100000000000001");
		AccessToken = Setting("FB_STANDIN_TOKEN", "standin-access-token");
		IsLoggedIn = true;
		callback(new FBResult(JsonSerializer.Serialize(new Dictionary<string, object> { { "is_logged_in", true }, { "user_id", UserId }, { "access_token", AccessToken } })));
	}

	public static void Logout()
	{
		IsLoggedIn = false;
		UserId = string.Empty;
		AccessToken = string.Empty;
	}

	// Answers "me" (the stand-in user) and "me/friends" (its plain friend list).
	public static void API(string query, Facebook.HttpMethod method, Action<FBResult> callback)
	{
		// The HTTP method is ignored, and the callback runs before API returns; the SDK sends the
		// request over the network and answers later.
		string path = query.Split('?')[0].Trim('/');
		if (!IsLoggedIn)
			callback(new FBResult(null, "not logged in"));
		else if (path == "me")
			callback(new FBResult(JsonSerializer.Serialize(new Dictionary<string, string> { { "id", UserId }, { "name", "Stand-in User" } })));
		else if (path == "me/friends")
		{
			var friends = Setting("FB_STANDIN_FRIENDS", "").Split(',', StringSplitOptions.RemoveEmptyEntries).Select(f => f.Split(':', 2))
				.Select(f => new Dictionary<string, string> { { "id", f[0] }, { "name", f.Length > 1 ? f[1] : f[0] } });
			callback(new FBResult(JsonSerializer.Serialize(new Dictionary<string, object> { { "data", friends.ToList() } })));
		}
		else
			callback(new FBResult(null, "unsupported query: " + query));
	}
}
