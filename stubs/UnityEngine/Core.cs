// Stand-in for Unity's Time, Debug, PlayerPrefs (in memory), Random (seedable), Application, Screen and SleepTimeout.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now, realNow;   // accumulated in double so 30 frames make exactly 1 s
		public static float time => (float)now;
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float unscaledTime => realtimeSinceStartup;
		public static float realtimeSinceStartup => (float)realNow;
		public static float timeSinceLevelLoad => time - levelLoadTime;
		public static int frameCount { get; internal set; }
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 1f / 30f;
		public static float fixedTime => time;
		public static float smoothDeltaTime => deltaTime;
		internal static float levelLoadTime;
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
		public static void Log(object message) => Console.WriteLine(message);
		public static void Log(object message, Object context) => Console.WriteLine(message);
		public static void LogWarning(object message) => Console.WriteLine(message);
		public static void LogWarning(object message, Object context) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine(message);
		public static void LogError(object message, Object context) => Console.WriteLine(message);
		public static void LogFormat(string format, params object[] args) => Console.WriteLine(format, args);
		public static void LogException(Exception e) => Engine.Report(e);
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
		public static void Break() { }
		public static bool isDebugBuild => true;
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
		public static void DeleteKey(string key) => prefs.Remove(key);
		public static void DeleteAll() => prefs.Clear();
		public static void Save() { }
		// Driver side: every key and value, sorted by key.
		public static SortedDictionary<string, object> All() => new SortedDictionary<string, object>(prefs, StringComparer.Ordinal);
	}

	public static class Random
	{
		static System.Random rng = new System.Random(12345);
		public static void InitState(int seed) => rng = new System.Random(seed);
		public static int seed { set => InitState(value); }
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
		// Both ends inclusive.
		public static float value => rng.Next(0, (1 << 24) + 1) / (float)(1 << 24);
		public static float Range(float min, float max) => min + value * (max - min);
		public static Vector3 insideUnitSphere
		{
			get
			{
				while (true)
				{
					Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
					if (v.sqrMagnitude <= 1) return v;
				}
			}
		}
		public static Vector2 insideUnitCircle
		{
			get
			{
				while (true)
				{
					Vector2 v = new Vector2(Range(-1f, 1f), Range(-1f, 1f));
					if (v.sqrMagnitude <= 1) return v;
				}
			}
		}
		public static Vector3 onUnitSphere => insideUnitSphere.normalized;
		public static Quaternion rotation => Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f));
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, WebGLPlayer = 17 }
	public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown, Hungarian = 18 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static bool isMobilePlatform => true;
		public static bool isEditor => false;
		public static bool isPlaying => true;
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static int targetFrameRate = -1;
		public static string persistentDataPath => System.IO.Path.GetTempPath();
		public static string version => "1.0";
		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel { get; internal set; }
		public static bool isLoadingLevel => Engine.pendingLoad != null;
		public static int levelCount => 0;
		// Recorded for the driver and the tests.
		public static bool QuitCalled { get; private set; }
		public static string LastURL { get; private set; }

		public static void LoadLevel(string name) => Engine.pendingLoad = name;
		public static void LoadLevel(int index) => Engine.pendingLoad = Engine.SceneName(index);
		public static AsyncOperation LoadLevelAsync(string name)
		{
			Engine.pendingLoad = name;
			AsyncOperation op = new AsyncOperation();
			Engine.pendingOps.Add(op);
			return op;
		}
		public static AsyncOperation LoadLevelAsync(int index) => LoadLevelAsync(Engine.SceneName(index));
		public static void Quit() => QuitCalled = true;
		public static void OpenURL(string url) => LastURL = url;

		internal static void ResetState()
		{
			loadedLevelName = "";
			loadedLevel = 0;
			QuitCalled = false;
			LastURL = null;
			platform = RuntimePlatform.Android;
			systemLanguage = SystemLanguage.English;
			targetFrameRate = -1;
		}
	}

	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }

	public static class Screen
	{
		public static int width = 800;
		public static int height = 480;
		public static float dpi = 160;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
		public static bool fullScreen = true;
		internal static void ResetState()
		{
			width = 800;
			height = 480;
			sleepTimeout = SleepTimeout.SystemSetting;
			orientation = ScreenOrientation.LandscapeLeft;
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}
}
