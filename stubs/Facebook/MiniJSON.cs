// Stand-in for the Facebook SDK's MiniJSON and FBUtil helpers, parsing through System.Text.Json:
// objects as Dictionary<string, object>, arrays as List<object>, whole numbers as long, other numbers as double.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace Facebook.MiniJSON
{
	public static class Json
	{
		/// <summary>The value of a JSON text, or null when it isn't one.</summary>
		public static object Deserialize(string json)
		{
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(json))
					return Value(doc.RootElement);
			}
			catch (JsonException) { return null; }
		}

		static object Value(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => Value(p.Value));
				case JsonValueKind.Array: return e.EnumerateArray().Select(Value).ToList();
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return e.TryGetInt64(out long l) ? (object)l : e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}
	}
}

namespace FBUtil
{
	public static class Util
	{
		/// <summary>The entries of a scores answer's "data" list; empty when it has none.</summary>
		public static List<object> DeserializeScores(string response)
		{
			var answer = Facebook.MiniJSON.Json.Deserialize(response) as Dictionary<string, object>;
			return answer != null && answer.TryGetValue("data", out object data) && data is List<object> list ? list : new List<object>();
		}
	}
}

namespace Facebook.Unity
{
	internal static class FacebookUnity { }
}
