/*
 * Runs the kitten shop screen. The arrows step a position from 0 to 6 and tween the display to a
 * fixed rotation for each position. buy spends 100 emeralds to add the kitten at that position to
 * the shared settings. The buy UI is hidden once two or more kittens are owned, and after a
 * purchase. Escape or go_home fades out and loads the main level once.
 */
using UnityEngine;
using System.Collections;

public class PanelShopKittenScript : MonoBehaviour {

	public FadingScript fadingScript;

	public GameObject leftArrow;
	public GameObject rightArrow;
	public GameObject myCamera;

	public AnimationCurve animationCurve;

	public TweenRotation tweenRotation;

	public GameObject ui_buy;
	public AudioClip sound_buy;

	public TweenScale tweenScaleNoMoney;

	public PanelInAppScript panelInapp;

	/// <summary>
	/// Display slot, starting at 0 and kept within 0..6 by Go_left and Go_right.
	/// </summary>
	private int pos;

	private bool loadGame;

	private GameSettingsScript settings;

	void Awake () {
		this.settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();

		if(this.settings.kitten_count >= 2){
			ui_buy.SetActive(false);
		}
	}

	void Start () {
		// No interstitial once "no_ads" is bought (Purchaser), as AdsManagerScript.ForceShow.
		if (PlayerPrefs.GetInt("no_ads", 0) == 0)
			AdinCube.Interstitial.Show();
	}

	void Update () {
		if(Input.GetKey(KeyCode.Escape)){
			this.go_home();
		}
	}

	/// <summary>
	/// Slots are 26 to 29 degrees apart on the y axis. A position outside 0..6 gives the zero
	/// vector.
	/// </summary>
	private Vector3 Position_to_vector3 (int pos) {
		Vector3 v = new Vector3();

		if(pos == 0){
			v = new Vector3(6f, 0f, 0f);
		} if(pos == 1){
			v = new Vector3(6f, 27f, 0f);
		} if(pos == 2){
			v = new Vector3(6f, 53f, 0f);
		} if(pos == 3){
			v = new Vector3(6f, 82f, 0f);
		} if(pos == 4){
			v = new Vector3(6f, 110f, 0f);
		} if(pos == 5){
			v = new Vector3(6f, 136f, 0f);
		} if(pos == 6){
			v = new Vector3(6f, 162f, 0f);
		}

		return v;
	}

	public void Go_left () {
		if(pos > 0){
			pos--;
		}

		// Reaching 0 hides the left arrow; otherwise the right arrow is shown again. For example,
		// moving from 6 to 5 shows the right arrow.
		if(pos == 0 && leftArrow.activeInHierarchy){
			leftArrow.SetActive(false);
		} else if( pos != 6 && !rightArrow.activeInHierarchy){
			rightArrow.SetActive(true);
		}
		
		this.tweenRotation.from = this.tweenRotation.transform.rotation.eulerAngles;
		this.tweenRotation.ResetToBeginning();
		this.tweenRotation.to = Position_to_vector3(pos);
		this.tweenRotation.PlayForward();
	}
	
	public void Go_right () {
		if(pos < 6){
			pos++;
		}
		
		if(pos == 6 && rightArrow.activeInHierarchy){
			rightArrow.SetActive(false);
		} else if( pos != 0 && !leftArrow.activeInHierarchy){
			leftArrow.SetActive(true);
		}

		this.tweenRotation.from = this.tweenRotation.transform.rotation.eulerAngles;
		this.tweenRotation.ResetToBeginning();
		this.tweenRotation.to = Position_to_vector3(pos);
		this.tweenRotation.PlayForward();
	}

	public void buy () {
		int t = 0;
		if(this.settings.emerald >= 100){

			if(PanelInAppScript.amazon == false){
				GoogleServiceScript.valid_achievement(GoogleServiceScript.achievements.second_kitten);
			}

			settings.emerald -= 100;

			HFScript.valid_hf(HFScript.list_hf.new_cat);

			// Slots map to kitten types in a different order: slots 0 to 2 give types 6, 5 and 4,
			// and slots 3 to 6 give types 0 to 3.
			if(pos == 0){
				t = 6;
			} else if(pos == 1){
				t = 5;
			} else if(pos == 2){
				t = 4;
			} else if(pos == 3){
				t = 0;
			} else if(pos == 4){
				t = 1;
			} else if(pos == 5){
				t = 2;
			} else if(pos == 6){
				t = 3;
			}
			settings.add_cat (t);
			AudioSource.PlayClipAtPoint(this.sound_buy, Vector3.zero);
			this.ui_buy.SetActive(false);
		} else {
			// With fewer than 100 emeralds, the purchase panel opens instead.
			this.panelInapp.Toggle();
		}
	}

	public void go_home () {
		if(loadGame == false){
			StartCoroutine(go_home_cour());
		}
	}
	
	IEnumerator go_home_cour () {
		loadGame = true;
		float fadeTime = this.fadingScript.BeginFade(1);
		yield return new WaitForSeconds(fadeTime);
		
		Application.LoadLevel("level");
	}

}
