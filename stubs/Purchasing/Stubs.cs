// Stand-in reset for the outside services (store, Facebook, ads, reminders, NGUI's current bar):
// Stubs.Reset() clears their recorded state, as a fresh launch of the app would.
public static class Stubs
{
	public static void Reset()
	{
		UnityEngine.Purchasing.UnityPurchasing.Reset();
		Facebook.Unity.FB.Reset();
		AdinCube.Reset();
		Assets.SimpleAndroidNotifications.NotificationManager.CancelAll();
		UIProgressBar.current = null;
	}
}
