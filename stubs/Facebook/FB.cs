// Stand-in for the Facebook SDK (Facebook.Unity.FB): Init marks it initialized and calls the init
// callback at once; ActivateApp is counted. HideUnity(shown) lets a test play the SDK covering or
// revealing the game (it calls the onHideUnity callback given to Init).
using System;

namespace Facebook.Unity
{
	public static class FB
	{
		public static bool IsInitialized { get; private set; }
		// How many times the game called ActivateApp.
		public static int ActivateAppCount;
		static Action<bool> hideUnity;

		public static void Init(Action onInitComplete, Action<bool> onHideUnity)
		{
			IsInitialized = true;
			hideUnity = onHideUnity;
			onInitComplete();
		}

		public static void ActivateApp()
		{
			ActivateAppCount++;
		}

		// Test only: the SDK covers (false) or reveals (true) the game.
		public static void HideUnity(bool isGameShown)
		{
			hideUnity?.Invoke(isGameShown);
		}

		public static void Reset()
		{
			IsInitialized = false;
			ActivateAppCount = 0;
			hideUnity = null;
		}
	}
}
