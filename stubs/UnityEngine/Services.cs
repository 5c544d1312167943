// Stand-in for the Unity engine, not Unity: scene loading, Resources, PlayerPrefs, Ping and
// Social, the last standing in for the Google Play Games service (sign-in always succeeds).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading.Tasks;

namespace UnityEngine {
	public enum SystemLanguage { Chinese, English, Japanese, Unknown }

	public static class Application {
		// From the current culture.
		public static SystemLanguage systemLanguage {
			get {
				switch (CultureInfo.CurrentCulture.TwoLetterISOLanguageName) {
				case "zh": return SystemLanguage.Chinese;
				case "ja": return SystemLanguage.Japanese;
				case "en": return SystemLanguage.English;
				default: return SystemLanguage.Unknown;
				}
			}
		}

		// The scene is replaced by the one the host registered under that name once loaded
		// (progress 0.9) and allowSceneActivation is true.
		public static AsyncOperation LoadLevelAsync(string name) {
			Host.loading = new AsyncOperation { scene = name };
			return Host.loading;
		}
	}

	public class AsyncOperation {
		internal string scene;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
		public bool allowSceneActivation = true;
	}

	public static class Resources {
		public static Object Load(string path) {
			return Host.prefabs.TryGetValue(path, out Object prefab) ? prefab : null;
		}

		public static AsyncOperation UnloadUnusedAssets() {
			return new AsyncOperation { progress = 1, isDone = true };
		}
	}

	// Kept in a plain text file, one key a line with its type, at the path that PLAYERPREFS_PATH
	// names (playerprefs.txt by default): the first read loads it, Save writes it.
	public static class PlayerPrefs {
		internal static Dictionary<string, object> values;

		static string path {
			get { return Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "playerprefs.txt"; }
		}

		static Dictionary<string, object> Values {
			get {
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (!File.Exists(path)) return values;
				foreach (string[] f in File.ReadAllLines(path).Select(l => l.Split('\t', 3)).Where(f => f.Length == 3)) {
					values[f[0]] = f[1] == "int" ? int.Parse(f[2], CultureInfo.InvariantCulture)
						: f[1] == "float" ? float.Parse(f[2], CultureInfo.InvariantCulture) : (object)f[2];
				}
				return values;
			}
		}

		public static bool HasKey(string key) {
			return Values.ContainsKey(key);
		}

		public static int GetInt(string key) {
			return Values.TryGetValue(key, out object v) && v is int i ? i : 0;
		}

		// An int value reads as a float too.
		public static float GetFloat(string key) {
			Values.TryGetValue(key, out object v);
			return v is float f ? f : v is int i ? i : 0;
		}

		public static string GetString(string key) {
			return Values.TryGetValue(key, out object v) && v is string s ? s : "";
		}

		public static void SetInt(string key, int value) {
			Values[key] = value;
		}

		public static void SetFloat(string key, float value) {
			Values[key] = value;
		}

		public static void SetString(string key, string value) {
			Values[key] = value;
		}

		public static void Save() {
			File.WriteAllLines(path, Values.Select(p => p.Key + "\t" + (p.Value is int ? "int" : p.Value is float ? "float" : "string") + "\t"
				+ Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}
	}

	// Sends nothing off this machine: pings the address in PING_ADDRESS (127.0.0.1 by default) in
	// place of the host that the code names. A value that is not an address sends nothing and
	// never gets a reply. While a reply is awaited a frame lasts its Time.deltaTime of real time.
	public class Ping {
		Task<PingReply> reply;

		public Ping(string address) {
			if (IPAddress.TryParse(Environment.GetEnvironmentVariable("PING_ADDRESS") ?? "127.0.0.1", out IPAddress ip)) {
				reply = new System.Net.NetworkInformation.Ping().SendPingAsync(ip, 5000);
			}
		}

		public bool isDone {
			get {
				if (reply == null) return false;
				((IAsyncResult)reply).AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(Time.deltaTime));
				return reply.IsCompletedSuccessfully && reply.Result.Status == IPStatus.Success;
			}
		}
	}

	public static class Social {
		public class LocalUser {
			public bool authenticated;

			public void Authenticate(Action<bool> callback) {
				authenticated = true;
				callback(true);
			}
		}

		public static LocalUser localUser = new LocalUser();

		public static void ReportScore(long score, string board, Action<bool> callback) {
			Debug.Log("Social: score " + score + " reported to " + board);
			callback(true);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) {
			Debug.Log("Social: progress " + progress + " reported for " + achievementID);
			callback(true);
		}

		public static void ShowAchievementsUI() {
			Debug.Log("Social: achievements shown");
		}

		public static void ShowLeaderboardUI() {
			Debug.Log("Social: leaderboard shown");
		}
	}
}
