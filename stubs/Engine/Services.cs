// Stand-in for the Unity 4 engine: time, input, screen, application, PlayerPrefs and the log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Input
	{
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		internal static bool mouseDown, mouseUp, mouseHeld;
		internal static List<Touch> touches = new List<Touch>();

		public static Vector3 mousePosition { get; internal set; }

		public static int touchCount
		{
			get { return touches.Count; }
		}

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		/// <summary>
		/// Only button 0 can read as pressed, while Unity also reports the other mouse buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static Touch GetTouch(int index) { return touches[index]; }

		internal static void EndFrame()
		{
			keysDown.Clear();
			keysUp.Clear();
			mouseDown = mouseUp = false;
		}
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
		public static float dpi { get; internal set; } = 320f;
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static int loadedLevel { get; internal set; }
		public static NetworkReachability internetReachability { get; internal set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

		/// <summary>
		/// The path comes from PERSISTENT_DATA_PATH or a fixed folder under the user's home and is
		/// created on each read, whereas Unity derives it from the company and product names.
		/// </summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(path))
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".unity-player", "persistent");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		/// <summary>
		/// This is a Data folder under persistentDataPath, unlike Unity, where dataPath is the
		/// game's own data folder.
		/// </summary>
		public static string dataPath
		{
			get { return Directory.CreateDirectory(Path.Combine(persistentDataPath, "Data")).FullName; }
		}

		public static void LoadLevel(string name)
		{
			World.pendingLoad = name;
		}

		public static void LoadLevel(int index)
		{
			World.pendingLoad = World.scenes[index].Key;
		}

		public static void Quit()
		{
			World.Quit();
		}

		public static void OpenURL(string url)
		{
			// The URL is only written to the console, where Unity would open it.
			Console.WriteLine("[url] " + url);
		}
	}

	// Kept in a file under persistentDataPath, so progress lasts between runs.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs;

		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
		}

		internal static Dictionary<string, object> All
		{
			get
			{
				if (prefs == null)
				{
					prefs = new Dictionary<string, object>();
					if (File.Exists(FilePath))
						foreach (KeyValuePair<string, JsonElement> pair in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)))
							prefs[pair.Key] = pair.Value.ValueKind == JsonValueKind.Number ? (object)pair.Value.GetInt32() : pair.Value.GetString();
				}
				return prefs;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			object value;
			return All.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			object value;
			return All.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
		}

		public static void SetInt(string key, int value) { All[key] = value; }
		public static void SetString(string key, string value) { All[key] = value; }
		public static bool HasKey(string key) { return All.ContainsKey(key); }

		public static void Save()
		{
			File.WriteAllText(FilePath, JsonSerializer.Serialize(All));
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine(message);
		}
	}
}
