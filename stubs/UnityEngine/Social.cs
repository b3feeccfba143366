// Stand-in for Unity's Social API (achievements / sign-in): never signed in; progress reports are recorded.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Social
	{
		// Recorded reports (achievement id, progress), in call order.
		public static readonly List<(string id, double progress)> Reports = new List<(string, double)>();

		// Not signed in: recorded, and the callback hears false.
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Reports.Add((achievementID, progress));
			callback?.Invoke(false);
		}

		internal static void ResetState() => Reports.Clear();
	}
}
