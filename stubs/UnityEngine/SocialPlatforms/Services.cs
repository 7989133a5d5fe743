// Stand-in for the services' servers (sign-in, Play Games, Facebook): what the code reports is kept in
// services.json under Application.persistentDataPath; answers come back to their callbacks on the next frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine.SocialPlatforms
{
	internal class ServiceData
	{
		public string UserId;
		public Dictionary<string, long> Scores = new Dictionary<string, long>();
		public Dictionary<string, double> Achievements = new Dictionary<string, double>();
		public bool FBLoggedIn;
		public long? FBScore;
	}

	internal class Services : MonoBehaviour
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
		static readonly Queue<Action> calls = new Queue<Action>();
		static Services runner;
		static ServiceData data;

		static string FilePath { get { return System.IO.Path.Combine(Application.persistentDataPath, "services.json"); } }

		internal static string UserName { get { return string.IsNullOrEmpty(Environment.UserName) ? "Player" : Environment.UserName; } }

		internal static ServiceData Data
		{
			get
			{
				if (data == null)
				{
					data = File.Exists(FilePath) ? JsonSerializer.Deserialize<ServiceData>(File.ReadAllText(FilePath), options) : new ServiceData();
					if (data.UserId == null)
					{
						data.UserId = Guid.NewGuid().ToString("N").Substring(0, 16);
						Save();
					}
				}
				return data;
			}
		}

		internal static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Data, options));
		}

		/// <summary>Delivers an answer on the next frame, as a remote service would.</summary>
		internal static void Later(Action call)
		{
			if (runner == null) runner = new GameObject("Services").AddComponent<Services>();
			calls.Enqueue(call);
		}

		void Update()
		{
			for (int n = calls.Count; n > 0; n--) calls.Dequeue()();
		}
	}
}
