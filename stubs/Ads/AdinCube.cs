// Stand-in for the AdinCube ads SDK: Interstitial.Show() and Rewarded.Show() only count the shows;
// no ad is displayed and none ever pays a reward.
public static class AdinCube
{
	public static class Interstitial
	{
		public static int Shows;
		public static void Show() { Shows++; }
	}

	public static class Rewarded
	{
		public static int Shows;
		public static void Show() { Shows++; }
	}

	public static void Reset()
	{
		Interstitial.Shows = 0;
		Rewarded.Shows = 0;
	}
}
