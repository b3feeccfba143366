// Stand-in for Anti-Cheat Toolkit's ObscuredPrefs (CodeStage.AntiCheat.ObscuredTypes): plain
// PlayerPrefs under the same key, nothing obscured.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public static class ObscuredPrefs
	{
		public static int GetInt(string key, int defaultValue) => PlayerPrefs.GetInt(key, defaultValue);
		public static void SetInt(string key, int value) => PlayerPrefs.SetInt(key, value);
	}
}
