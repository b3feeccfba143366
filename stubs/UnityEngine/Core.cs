// Stand-in for Unity's Time, Debug, PlayerPrefs (in memory), Random (seedable), Application, Screen and SleepTimeout.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now, realNow;   // kept in double so that 30 frames make exactly 1 s
		internal static float levelLoadTime;
		public static float time => (float)now;
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float realtimeSinceStartup => (float)realNow;
		public static float timeSinceLevelLoad => time - levelLoadTime;
		public static int frameCount { get; internal set; }
		public static float timeScale = 1f;
		/// <summary>
		/// The fixed step here is 1/30 s, one frame; Unity's default is 0.02 s.
		/// </summary>
		public static float fixedDeltaTime = 1f / 30f;
		internal static void ResetState()
		{
			now = realNow = 0;
			deltaTime = unscaledDeltaTime = levelLoadTime = 0;
			frameCount = 0;
			timeScale = 1f;
			fixedDeltaTime = 1f / 30f;
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message ?? "Null");
		/// <summary>
		/// Draws nothing in this stub; Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key) => GetFloat(key, 0f);
		public static float GetFloat(string key, float defaultValue) => prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string defaultValue) => prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static void SetFloat(string key, float value) => prefs[key] = value;
		public static void SetString(string key, string value) => prefs[key] = value ?? "";
		public static bool HasKey(string key) => prefs.ContainsKey(key);
		public static void DeleteAll() => prefs.Clear();
		// Driver side: every key and value (int, float or string), sorted by key.
		public static SortedDictionary<string, object> All() => new SortedDictionary<string, object>(prefs, StringComparer.Ordinal);
	}

	public static class Random
	{
		/// <summary>
		/// A fixed seed repeats the same numbers every run, unlike Unity, which seeds differently
		/// each launch.
		/// </summary>
		static System.Random rng = new System.Random(12345);
		public static void InitState(int seed) => rng = new System.Random(seed);
		// In [0, 1], both ends included.
		public static float value => rng.Next(0, (1 << 24) + 1) / (float)(1 << 24);
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
		public static float Range(float min, float max) => min + value * (max - min);
	}

	public enum RuntimePlatform { OSXPlayer = 1, IPhonePlayer = 8, Android = 11 }
	public enum SystemLanguage { English = 10 }

	public static class Application
	{
		/// <summary>
		/// Always Android and English here; Unity reports the device running the game.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static SystemLanguage systemLanguage => SystemLanguage.English;
		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel { get; internal set; }
		// Recorded for the driver and the tests.
		public static bool QuitCalled { get; private set; }
		public static string LastURL { get; private set; }

		// Loads at the end of the frame.
		public static void LoadLevel(string name) => Engine.pendingLoad = name;
		public static AsyncOperation LoadLevelAsync(string name)
		{
			Engine.pendingLoad = name;
			AsyncOperation op = new AsyncOperation();
			Engine.pendingOps.Add(op);
			return op;
		}
		public static void Quit() => QuitCalled = true;
		public static void OpenURL(string url) => LastURL = url;

		internal static void ResetState()
		{
			loadedLevelName = "";
			loadedLevel = 0;
			QuitCalled = false;
			LastURL = null;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 800 by 480 here; Unity reports the real screen size.
		/// </summary>
		public static int width = 800;
		public static int height = 480;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
		internal static void ResetState()
		{
			width = 800;
			height = 480;
			sleepTimeout = SleepTimeout.SystemSetting;
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}
}
