/*
 * Shows the end-of-game score panel. Awake caches the panel's position tween and the shared
 * settings, plus the ads manager when that object is in the scene. aff then slides the panel in,
 * fills the score and gold labels, credits the gold and asks for an end-game ad.
 */
using UnityEngine;

public class PanelScoreScript : MonoBehaviour {

	public UILabel label_score;
	public UILabel label_gold;
	public UILabel label_gold_fb_1;
	public UILabel label_gold_fb_2;
	public UILabel facebookLabel;
	
	private GameSettingsScript settings;
	
	private TweenPosition tween_position;

	private int score;

	private bool only_once;

	private int g;

	public AdsManagerScript adsManager;
	
	private void Awake(){
		tween_position = GetComponent<TweenPosition>();
		settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
		if(GameObject.Find("Ads_manager_google")){
			this.adsManager = GameObject.Find("Ads_manager_google").GetComponent<AdsManagerScript>();
		}
	}

	public void aff (int s, int gold) {

		tween_position.enabled = true;
		this.score = s;
		this.label_score.text = LanguageScript.get_string(26) + ": " + s;
		this.label_gold.text = "x" + gold;
		this.label_gold_fb_1.text = "x" + gold;
		this.label_gold_fb_2.text = "x" + gold;
		// Gold is credited when the panel is shown, so calling aff twice for one game credits it
		// twice.
		settings.gold += gold;
		g = gold;

		if(this.adsManager) {
			this.adsManager.ShowAdsEndGame();
		}
	}
	
	public void connect_or_share(){
			
	}

}
