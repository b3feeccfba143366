using UnityEngine;

/// <summary>
/// On "Ads_manager_google": shows the ads. The "no_ads" purchase (saved by the Purchaser) stops
/// the interstitials; the rewarded video is asked for by the player and always shows.
/// </summary>
public class AdsManagerScript : MonoBehaviour {

	public void ForceShow(){
		if (PlayerPrefs.GetInt("no_ads", 0) == 0) {
			AdinCube.Interstitial.Show();
		}
	}

	public void ShowAdsEndGame(){
		ForceShow();
	}

	public void Rewarded(){
		AdinCube.Rewarded.Show();
	}
}
