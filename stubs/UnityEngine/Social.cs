// Stand-in for Unity's Social API (achievements / sign-in): never signed in; reports are recorded.
using System;
using System.Collections.Generic;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		string userName { get; }
		string id { get; }
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine
{
	using UnityEngine.SocialPlatforms;

	public static class Social
	{
		class LocalUser : ILocalUser
		{
			public bool authenticated => false;
			public string userName => "";
			public string id => "";
			public void Authenticate(Action<bool> callback) => callback?.Invoke(false);
		}

		public static ILocalUser localUser { get; } = new LocalUser();
		// Recorded reports: (id, progress) and (board, score).
		public static readonly List<(string id, double progress)> Progress = new List<(string, double)>();
		public static readonly List<(string board, long score)> Scores = new List<(string, long)>();

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Progress.Add((achievementID, progress));
			callback?.Invoke(false);
		}
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Scores.Add((board, score));
			callback?.Invoke(false);
		}
		public static void ShowAchievementsUI() { }
		public static void ShowLeaderboardUI() { }

		internal static void ResetState()
		{
			Progress.Clear();
			Scores.Clear();
		}
	}
}
