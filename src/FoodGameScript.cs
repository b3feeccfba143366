/*
 * Runs a kibble-throwing minigame. Awake picks a level from 0 to 3 from the active food item and
 * builds a pool of 20 inactive kibbles. Start_game resets the pool, counts, stars and slider,
 * hides the main panels and moves the camera toward the bowl. Refresh_croquette_left uses up one
 * kibble and shows the next, and Add_score counts a hit, fills the slider and awards stars. When
 * no kibbles are left, check_score either ends the round or opens a timer during which
 * Buy_croquette adds two more. Game_Over and back_button restore the interface and return the
 * camera.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FoodGameScript : MonoBehaviour {
	public Transform cameraPos;
	public CameraFollowScript cameraFollow;
	public Transform bowlPos;
	public GameObject panel_foodgame;
	public GameObject inside_panel_foodgame;
	public UILabel labelCroquetteLeft;
	public UILabel labelCroquetteScore;
	public ParticleSystem croquetteParticles;
	public GameObject prefabCroquette;
	public UISprite[] all_sprite_stars;
	public ParticleSystem[] all_particles;
	public UISlider sliderScore;
	public BowlScript bowlScript;
	public GameObject panel_timer;
	public UISprite circle_timer;
	/// <summary>
	/// Set true in Start_game and false in Game_Over and back_button. Being static, other classes
	/// can read it without a reference.
	/// </summary>
	public static bool isPlaying = false;
	public StarsScript[] all_stars;
	public PanelBotScript panel_bot;
	public GameObject panel_top;
	public GameObject panel_tutorial;
	public GameObject arrow_teach;
	public GameObject[] all_progress_bar;
	public UISlider[] all_slider;
	public UISprite[] sprite_croquette;
	public PanelNoMoneyScript panelNoMoney;
	GameSettingsScript settings;
	public float speedLerd = 1f;
	/// <summary>
	/// Number of hits shown as the score's denominator; check_score compares the hit count against
	/// it.
	/// </summary>
	int max_croquettes;
	GameObject progress_bar;

	int game_level;
	bool moveCam = false;
	bool moveBack = false;
	Vector3 gamePos;
	Vector3 defaultPosCamera;
	int nbr_croquette;
	int score_croquette;
	GameObject[] tabCroquettes;
	/// <summary>
	/// Index of the kibble currently shown from the pool. It only increases until Start_game resets
	/// it.
	/// </summary>
	int posCroquettes = 0;
	Vector3 defaultPosCroquettes;
	Quaternion defaultRotCroquettes;
	/// <summary>
	/// Time.time when the timer opened; Update derives the fill from it.
	/// </summary>
	float startTime;
	AdsManagerScript adsManager;

	void Awake () {
		settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
		adsManager = GameObject.Find("Ads_manager_google").GetComponent<AdsManagerScript>();

		// Item ids 6 to 9 map to levels 0 to 3. Any other id leaves game_level at its default of
		// 0.
		int item_active = settings.get_item_active(GameSettingsScript.items.food);
		if (item_active == 6) { // triangles
			game_level = 0;
		}
		if (item_active == 7) { // circles
			game_level = 1;
		}
		if (item_active == 8) { // fish
			game_level = 2;
		}
		if (item_active == 9) { // golden fish
			game_level = 3;
		}

		// The pool never wraps, so once posCroquettes reaches 20, no further kibble is shown.
		tabCroquettes = new GameObject[20];
		for (int i = 0; i < tabCroquettes.Length; i++) {
			tabCroquettes[i] = Instantiate(prefabCroquette) as GameObject;
			if (game_level == 0) {
				tabCroquettes[i].GetComponent<CroquetteScript>().typeOfCroquette = CroquetteScript.kind.triangle;
				Name_sprite_icon_croquette("croquette_icon");
			} else if (game_level == 1) {
				tabCroquettes[i].GetComponent<CroquetteScript>().typeOfCroquette = CroquetteScript.kind.circle;
				Name_sprite_icon_croquette("croquette_circle");
			} else if (game_level == 2) {
				tabCroquettes[i].GetComponent<CroquetteScript>().typeOfCroquette = CroquetteScript.kind.fish;
				Name_sprite_icon_croquette("croquette_fish");
			} else if (game_level == 3) {
				tabCroquettes[i].GetComponent<CroquetteScript>().typeOfCroquette = CroquetteScript.kind.gold_fish;	
				Name_sprite_icon_croquette("croquette_gold");
			}
			tabCroquettes[i].SetActive(false);
		}
		// The spawn pose of the first instance is used to reset every pool entry in Start_game.
		defaultPosCroquettes = tabCroquettes[0].transform.position;
		defaultRotCroquettes = tabCroquettes[0].transform.rotation;
	}

	void Name_sprite_icon_croquette (string str) {
		sprite_croquette[0].spriteName = str;
		sprite_croquette[1].spriteName = str;
	}

	void Start () {

	}
	
	void Update () {
		if (moveCam) {
			// Each frame the camera covers a fraction speedLerd*deltaTime of the remaining
			// distance, so it eases in. moveCam takes priority over moveBack.
			cameraPos.position = Vector3.Lerp(cameraPos.position, gamePos, speedLerd * Time.deltaTime);
		} else if (moveBack) {
			cameraPos.position = Vector3.Lerp(cameraPos.position, defaultPosCamera, speedLerd * Time.deltaTime);
		}
		if (panel_timer.activeInHierarchy) {
			// Lerp clamps t, so the fill drops from 1 to 0 over 1/0.35 ≈ 2.86 s. At the clamp it
			// is exactly 0, so the equality check ends the game.
			circle_timer.fillAmount = Mathf.Lerp(1,0,0.35f*(Time.time - startTime));
			if (circle_timer.fillAmount == 0) {
				panel_timer.SetActive(false);
				Game_Over();
			}
		}
	}

	public void Refresh_croquette_left () {
		// Example at level 0: starting from 6 kibbles, the first call leaves pos at 1 and 5
		// kibbles left, shows entry 1 and sets the label to x5. When the count hits 0, no entry is
		// shown and pos points at an unshown entry.
		posCroquettes += 1;
		nbr_croquette -= 1;
		if (posCroquettes < tabCroquettes.Length && nbr_croquette > 0) {
			tabCroquettes[posCroquettes].SetActive(true);
		}
		labelCroquetteLeft.text = "x" + nbr_croquette;

		if (nbr_croquette == 0) {
			// Scoring waits 2 s, via check_score, after the last kibble.
			StartCoroutine("check_score");
		}

		//ARROW TEACH
		StopCoroutine("late_teach");
		if (arrow_teach.activeInHierarchy) {
			arrow_teach.SetActive(false);
		}
	}

	IEnumerator check_score () {
		yield return new WaitForSeconds(2f);
		// Example at level 1: max is 9, so 7 hits open the timer, while 9 hits end the round at
		// once. At level 0, max is 3 out of 6 kibbles.
		if (score_croquette < max_croquettes) {
			startTime = Time.time;
			panel_timer.SetActive(true);
		} else {
			Game_Over();
		}
	}

	public void Add_score () {
		// Range(0,100) gives 0 to 99, so only 93 to 99 pass, about 7% per hit. Create_emerald does
		// nothing while an emerald is on screen.
		if (Random.Range(0,100) > 92) {
			EmeraldGiftScript.Create_emerald(bowlScript.transform.position);
		}
		// Each star is checked by its sprite name, so it is awarded once per round until
		// Start_game empties the stars again. At level 0, +0.34 per hit makes 3 hits reach 1.02.
		if (game_level == 0) {
			sliderScore.value += 0.34f;
			if (sliderScore.value >= 1 && all_sprite_stars[0].spriteName != "star_full") {
				Debug.Log("GIVE ONE STAR");
				all_particles[0].Play();
				all_sprite_stars[0].spriteName = "star_full";
				settings.star += 1;
				TaskScript.valid_task (TaskScript.list_task.kibble_1_star);
			}
		}
		if (game_level == 1) {
			// With +0.17 per hit, 3 hits reach 0.51 for the first star and 6 hits reach 1.02 for
			// the second.
			sliderScore.value += 0.17f;
			if (sliderScore.value >= 0.5f && all_sprite_stars[0].spriteName != "star_full") {
				all_particles[0].Play();
				all_sprite_stars[0].spriteName = "star_full";
				settings.star += 1;
				TaskScript.valid_task (TaskScript.list_task.kibble_1_star);
			}
			if (sliderScore.value >= 1 && all_sprite_stars[1].spriteName != "star_full") {
				all_particles[1].Play();
				all_sprite_stars[1].spriteName = "star_full";
				settings.star += 1;
				TaskScript.valid_task (TaskScript.list_task.kibble_2_star);
			}
		}
		if (game_level == 2 || game_level == 3 ) {
			// With +0.12 per hit, 3, 6 and 9 hits reach 0.36, 0.72 and 1.08, passing the 0.33,
			// 0.66 and 1 thresholds.
			sliderScore.value += 0.12f;
			if (sliderScore.value >= 0.33f && all_sprite_stars[0].spriteName != "star_full") {
				all_particles[0].Play();
				all_sprite_stars[0].spriteName = "star_full";
				settings.star += 1;
				TaskScript.valid_task (TaskScript.list_task.kibble_1_star);
			}
			if (sliderScore.value >= 0.66f && all_sprite_stars[1].spriteName != "star_full") {
				all_particles[1].Play();
				all_sprite_stars[1].spriteName = "star_full";
				settings.star += 1;
				TaskScript.valid_task (TaskScript.list_task.kibble_2_star);
			}
			if (sliderScore.value >= 1f && all_sprite_stars[2].spriteName != "star_full") {
				all_particles[2].Play();
				all_sprite_stars[2].spriteName = "star_full";
				settings.star += 1;
				TaskScript.valid_task (TaskScript.list_task.kibble_3_star);
			}
		}

		croquetteParticles.Play();
		score_croquette += 1;
		labelCroquetteScore.text = "" + score_croquette + "/"+max_croquettes;
		// From the second hit on, the bowl script stays enabled until reset.
		if (score_croquette >= 2) {
			bowlScript.enabled = true;
		}
	}

	public void Buy_croquette () {
		//STOP TIMER
		//ADS
		adsManager.ForceShow();
		// Closing the timer before its fill reaches 0 keeps Update from calling Game_Over. The
		// kibble at the current pos is the one Refresh left unshown when the count reached 0.
		panel_timer.SetActive(false);
		nbr_croquette += 2;
		if (posCroquettes < tabCroquettes.Length && nbr_croquette > 0) {
			tabCroquettes[posCroquettes].SetActive(true);
		}
		labelCroquetteLeft.text = "x" + nbr_croquette;
	}

	public void Start_game () {
		isPlaying = true;
		posCroquettes = 0;
		score_croquette = 0;
		// game_level indexes these arrays, so each needs entries for levels 0 to 3.
		progress_bar = all_progress_bar[game_level];
		sliderScore = all_slider[game_level];
		if (game_level == 0) {
			nbr_croquette = 6;
			all_stars[0].gameObject.SetActive(true);
			all_stars[1].gameObject.SetActive(false);
			all_stars[2].gameObject.SetActive(false);
		}
		if (game_level == 1) {
			nbr_croquette = 9;
			all_stars[0].gameObject.SetActive(true);
			all_stars[1].gameObject.SetActive(true);
			all_stars[2].gameObject.SetActive(false);
		}
		if (game_level == 2 || game_level == 3) {
			nbr_croquette = 12;
			all_stars[0].gameObject.SetActive(true);
			all_stars[1].gameObject.SetActive(true);
			all_stars[2].gameObject.SetActive(true);
		}
		// Max equals the starting count except at level 0, where 3 hits out of 6 suffice.
		max_croquettes = nbr_croquette;
		if (game_level == 0) {
			max_croquettes = 3;
		}
		labelCroquetteScore.text = ""+score_croquette+"/"+max_croquettes;
		labelCroquetteLeft.text = "x" + nbr_croquette;
		// Every pool entry is hidden and returned to the spawn pose before entry 0 is shown.
		for(int i = 0; i < tabCroquettes.Length; i++) {
			tabCroquettes[i].SetActive(false);
			tabCroquettes[i].transform.position = defaultPosCroquettes;
			tabCroquettes[i].transform.rotation = defaultRotCroquettes;
		}
		all_sprite_stars[0].spriteName = "star_empty";
		all_sprite_stars[1].spriteName = "star_empty";
		all_sprite_stars[2].spriteName = "star_empty";
		sliderScore.value = 0;
		tabCroquettes[posCroquettes].SetActive(true);
		moveCam = true;
		moveBack = false;
		
		//DESACTIVATE INTERFACE
		NGUITools.SetActive(panel_bot.gameObject, false);
		NGUITools.SetActive(panel_top, false);
		NGUITools.SetActive(panel_tutorial, false);
		
		//ACTIVATE INTERFACE GAME
		NGUITools.SetActive(panel_foodgame, true);
		NGUITools.SetActive(inside_panel_foodgame, true);
		NGUITools.SetActive(progress_bar, true);

		defaultPosCamera = cameraPos.position;
		// The target keeps the camera's height and depth and takes the bowl's x. The saved
		// position is where moveBack returns.
		gamePos = new Vector3(bowlPos.position.x, cameraPos.position.y, cameraPos.position.z);
		cameraFollow.follow = false;

		//ARROW TEACH
		StartCoroutine("late_teach");
	}

	IEnumerator late_teach () {
		yield return new WaitForSeconds(5f);
		arrow_teach.SetActive(true);
	}

	void Game_Over () {
		isPlaying = false;
		bowlScript.reset();
		moveBack = true;
		moveCam = false;
		NGUITools.SetActive(panel_bot.gameObject, true);
		NGUITools.SetActive(panel_top, true);
		NGUITools.SetActive(panel_tutorial, true);
		NGUITools.SetActive(inside_panel_foodgame, false);
		NGUITools.SetActive(progress_bar, false);
		Debug.Log("END GAME");

		panel_bot.Game_food_finish();

		// The stars that fly at the end are those the bar gave in Add_score.
		if(game_level == 0) {
			if (score_croquette >= 3) all_stars[0].activate();
			if (score_croquette < 3) {
				all_stars[0].Hide();
			}
		} else if (game_level == 1) {
			if (score_croquette >= 3) all_stars[0].activate();
			if (score_croquette >= 6) all_stars[1].activate();
			if (score_croquette < 6) {
				if (score_croquette < 3) {
					all_stars[0].Hide();
				}
				if (score_croquette < 6) {
					all_stars[1].Hide();
				}
			}
		} else if (game_level == 2 || game_level == 3) {
			if (score_croquette >= 3) all_stars[0].activate();
			if (score_croquette >= 6) all_stars[1].activate();
			if (score_croquette >= 9) all_stars[2].activate();
			// achievment
			if (score_croquette >= 9 && !PanelInAppScript.amazon) {
				GoogleServiceScript.valid_achievement(GoogleServiceScript.achievements.food);
			}
			// Example: 7 hits at level 2 activates stars 0 and 1 and hides star 2.
			if (score_croquette < 9) {
				if (score_croquette < 3) {
					all_stars[0].Hide();
				}
				if (score_croquette < 6) {
					all_stars[1].Hide();
				}
				all_stars[2].Hide();
			}
		}
	}

	/// <summary>
	/// Unlike Game_Over, this hides the whole game panel and calls Cancel_game. It also stops the
	/// hint and any pending check_score, so no timer or Game_Over follows.
	/// </summary>
	public void back_button () {
		isPlaying = false;
		bowlScript.reset();
		moveBack = true;
		moveCam = false;

		NGUITools.SetActive(panel_bot.gameObject, true);
		NGUITools.SetActive(panel_top, true);
		NGUITools.SetActive(panel_tutorial, true);
		//DESACTIVATE "PERSONNAL" INTERFACE
		NGUITools.SetActive(panel_foodgame, false);
		panel_bot.Cancel_game();

		StopCoroutine("late_teach");
		if (arrow_teach.activeInHierarchy) {
			arrow_teach.SetActive(false);
		}

		StopCoroutine("check_score");
		panel_timer.SetActive(false);
	}
}
