/*
 * Runs a tapping minigame in which each tap raises a progress slider that drains over time.
 * Passing thresholds fills up to three stars, and each star adds to the shared star count and
 * validates a task. Pre_start hides the surrounding panels. Start_game resets the stars, picks the
 * slider and star set for the level, and starts Update's polling, while tap pushes the slider up
 * and speeds the drain. Game_over fires when the last star fills, or when the slider sinks nearly
 * empty after having passed half; it shows the poop object for the best star reached, and late_end
 * restores the panels 1.5 seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PoopGameScript : MonoBehaviour {

	bool can_end_game;

	public PanelBotScript panel_bot;

	public GameObject panel_top;

	public GameObject panel_tutorial;

	public GameObject panel_poopgame;

	public Transform tap_button;

	public GameObject[] all_progress_bar;

	public UISlider[] all_slider;

	public UISprite[] all_sprite_stars;

	public ParticleSystem[] all_particles;

	public StarsScript[] all_stars;

	public AudioClip tap_sound;

	public AudioClip star_sound;

	public GameObject inside_panel;

	public GameObject[] all_poop;

	public GameObject button_tap;

	GameSettingsScript settings;

	int count;

	UISlider mySlider;

	int game_level;

	bool isPlaying;

	/// <summary>
	/// Slider drain in units per second: Start_game resets it to 0.5, each tap raises it by 0.015,
	/// and level 0 taps force it to 0.25.
	/// </summary>
	float speed_difficulty = 0.5f;

	void Awake()
	{
		// The scene must contain an object named _GameSettings, or the lookup returns null and
		// this line throws.
		settings = GameObject.Find ("_GameSettings").GetComponent<GameSettingsScript>();
	}
	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		if (isPlaying) {

			
			if (game_level == 0) {
				// The star_full check makes each star award only once per game, because Start_game
				// resets all three sprites to star_empty; on level 0 the single star ends the game
				// at once.
				if (mySlider.value >= 0.99f && all_sprite_stars[0].spriteName != "star_full" ) {

					all_particles[0].Play();
					all_sprite_stars[0].spriteName = "star_full";
					AudioSource.PlayClipAtPoint(star_sound, Vector3.zero);
					settings.star += 1;
					TaskScript.valid_task(TaskScript.list_task.litter_1_star);
					Game_over();
				}

			} else if (game_level == 1) {
				// Level 1 has two stars, at half and at full slider, and both can fire in the same
				// frame if the slider passes both.
				if (mySlider.value >= 0.5f && all_sprite_stars[0].spriteName != "star_full" ) {
					all_particles[0].Play();
					all_sprite_stars[0].spriteName = "star_full";
					AudioSource.PlayClipAtPoint(star_sound, Vector3.zero);
					settings.star += 1;
					TaskScript.valid_task(TaskScript.list_task.litter_1_star);
				} 
				if (mySlider.value >= 1f && all_sprite_stars[1].spriteName != "star_full" ) {
					all_particles[1].Play();
					all_sprite_stars[1].spriteName = "star_full";
					AudioSource.PlayClipAtPoint(star_sound, Vector3.zero);
					TaskScript.valid_task(TaskScript.list_task.litter_2_star);
					settings.star += 1;
					Game_over();
				} 
			} else if (game_level == 2 || game_level == 3) {
				// Levels 2 and 3 share three stars at thirds of the slider, and only the
				// full-slider star ends the game here.
				if (mySlider.value >= 0.33f && all_sprite_stars[0].spriteName != "star_full" ) {
					all_particles[0].Play();
					all_sprite_stars[0].spriteName = "star_full";
					AudioSource.PlayClipAtPoint(star_sound, Vector3.zero);
					settings.star += 1;
					TaskScript.valid_task(TaskScript.list_task.litter_1_star);
				} 
				if (mySlider.value >= 0.66f && all_sprite_stars[1].spriteName != "star_full" ) {
					all_particles[1].Play();
					all_sprite_stars[1].spriteName = "star_full";
					AudioSource.PlayClipAtPoint(star_sound, Vector3.zero);
					settings.star += 1;
					TaskScript.valid_task(TaskScript.list_task.litter_2_star);
				} 
				if (mySlider.value >= 1f && all_sprite_stars[2].spriteName != "star_full" ) {
					all_particles[2].Play();
					all_sprite_stars[2].spriteName = "star_full";
					AudioSource.PlayClipAtPoint(star_sound, Vector3.zero);
					settings.star += 1;
					TaskScript.valid_task(TaskScript.list_task.litter_3_star);
					Game_over();
				} 
			}


			// The end check is armed only after the slider has reached half, so until then the
			// game keeps running however low the slider drains; level 0 never arms it.
			if (mySlider.value >= 0.5f && game_level != 0) {
				can_end_game = true;
			}

			// MoveTowards drains toward zero without going below it; at speed 0.65 (ten taps on
			// level 2), one 0.25 tap is undone in about 0.38 seconds.
			mySlider.value = Mathf.MoveTowards (mySlider.value, 0f, Time.deltaTime * speed_difficulty);

			// On level 0 the speed returns to 0.5 once the slider is nearly empty, replacing the
			// 0.25 that each level 0 tap sets.
			if (game_level == 0 && mySlider.value < 0.1f) {
				speed_difficulty = 0.5f;
			}

			if (can_end_game && mySlider.value <0.05f) {
				can_end_game = false;
				// Game_over deactivates button_tap, so this check keeps it from running a second
				// time after a star has already ended the game.
				if (button_tap.activeInHierarchy) {
					Game_over ();
				}

			}
		}
	}

	public void Pre_start()
	{
		NGUITools.SetActive (panel_bot.gameObject, false);
		NGUITools.SetActive (panel_top, false);
		NGUITools.SetActive (panel_tutorial, false);
	}

	public void Start_game()
	{
		isPlaying = true;
		can_end_game = false;
		speed_difficulty = 0.5f;
		NGUITools.SetActive (inside_panel, true);
		NGUITools.SetActive (panel_poopgame, true);
		NGUITools.SetActive (button_tap, true);

		// Clearing the star names re-enables the once-per-game awards in Update and resets the
		// star_full checks in Game_over and late_end.
		all_sprite_stars[0].spriteName = "star_empty";
		all_sprite_stars[1].spriteName = "star_empty";
		all_sprite_stars[2].spriteName = "star_empty";

		if (settings.get_item_active (GameSettingsScript.items.poop) == 20) {
			game_level = 0;
		} else if (settings.get_item_active (GameSettingsScript.items.poop) == 21) {
			game_level = 1;
		} else if (settings.get_item_active (GameSettingsScript.items.poop) == 22) {
			game_level = 2;
		} else if (settings.get_item_active (GameSettingsScript.items.poop) == 23) {
			game_level = 2;
		}
		game_level = 2;
		
		// game_level indexes the bar, slider and star arrays, so it must stay within their
		// lengths.
		all_progress_bar [game_level].SetActive (true);
		mySlider = all_slider [game_level];
		mySlider.value = 0f;

		// The number of active star objects matches the level's star count: one, two or three.
		if (game_level == 0) {
			all_stars [0].gameObject.SetActive (true);
			all_stars [1].gameObject.SetActive (false);
			all_stars [2].gameObject.SetActive (false);
		} else if (game_level == 1) {
			all_stars [0].gameObject.SetActive (true);
			all_stars [1].gameObject.SetActive (true);
			all_stars [2].gameObject.SetActive (false);
		} else if (game_level == 2 || game_level == 3) {
			all_stars [0].gameObject.SetActive (true);
			all_stars [1].gameObject.SetActive (true);
			all_stars [2].gameObject.SetActive (true);
		}
	}

	void Game_over()
	{
		NGUITools.SetActive (button_tap, false);

		// add emerald gift
		if (Random.Range (0, 100) > 90) {
			EmeraldGiftScript.Create_emerald (new Vector3(11.3f,-0.97f,7.74f));
		}

		// Only the poop for the highest star reached is shown, and with no star full nothing is
		// shown.
		if (game_level == 0) {
			if(all_sprite_stars[0].enabled == true && all_sprite_stars[0].spriteName == "star_full")
			{
				all_poop[0].SetActive(true);
			}

		} else if (game_level == 1) {
			if(all_sprite_stars[1].enabled == true && all_sprite_stars[1].spriteName == "star_full")
			{
				all_poop[1].SetActive(true);
			}
			else if(all_sprite_stars[0].enabled == true && all_sprite_stars[0].spriteName == "star_full")
			{
				all_poop[0].SetActive(true);
			}
			
		} else if (game_level == 2 || game_level == 3) {
			if(all_sprite_stars[2].enabled == true && all_sprite_stars[2].spriteName == "star_full")
			{
				all_poop[2].SetActive(true);
			}
			else if(all_sprite_stars[1].enabled == true && all_sprite_stars[1].spriteName == "star_full")
			{
				all_poop[1].SetActive(true);
			}
			else if(all_sprite_stars[0].enabled == true && all_sprite_stars[0].spriteName == "star_full")
			{
				// The achievement is reported only when the first star is the best reached on a
				// three-star level, and not when the amazon flag is set.
				if(PanelInAppScript.amazon == false){
					GoogleServiceScript.valid_achievement(GoogleServiceScript.achievements.poop);
				}

				all_poop[0].SetActive(true);
			}
		}

		panel_bot.ask_pet_poop ();

		StartCoroutine ("late_end");
	}

	IEnumerator late_end()
	{
		yield return new WaitForSeconds (1.5f);
		NGUITools.SetActive (inside_panel, false);
		NGUITools.SetActive (panel_bot.gameObject, true);
		NGUITools.SetActive (panel_top, true);
		NGUITools.SetActive (panel_tutorial, true);
		all_progress_bar[game_level].SetActive(false);
		// Each enabled star sprite either plays its earned activate or is hidden; disabled sprites
		// are left as they are.
		if (all_sprite_stars [0].enabled == true && all_sprite_stars [0].spriteName == "star_full") {
			all_stars [0].activate ();
		} else if (all_sprite_stars [0].enabled == true) {
			all_stars [0].Hide ();
		}
		if (all_sprite_stars [1].enabled == true && all_sprite_stars [1].spriteName == "star_full") {
			all_stars [1].activate ();
		} else if (all_sprite_stars [1].enabled == true) {
			all_stars [1].Hide ();
		}
		if (all_sprite_stars [2].enabled == true && all_sprite_stars [2].spriteName == "star_full") {
			all_stars [2].activate ();
		} else if (all_sprite_stars [2].enabled == true) {
			all_stars [2].Hide ();
		}


	}

	/// <summary>
	/// Leaves without calling Game_over, so no poop, emerald or ask_pet_poop follows;
	/// panel_bot.Cancel_game is called instead.
	/// </summary>
	public void button_back()
	{
		NGUITools.SetActive (inside_panel, false);
		NGUITools.SetActive (panel_bot.gameObject, true);
		NGUITools.SetActive (panel_top, true);
		NGUITools.SetActive (panel_tutorial, true);
		NGUITools.SetActive (panel_poopgame, false);
		panel_bot.Cancel_game ();
	}

	public void tap()
	{
		AudioSource.PlayClipAtPoint (tap_sound, Vector3.zero);
		// Stopping the pending reset first keeps an earlier tap's timer from lifting the button
		// while a new press shows; reset_tap then moves it from -99 back to -91 after 0.1 seconds.
		StopCoroutine ("reset_tap");
		tap_button.localPosition = new Vector3 (tap_button.localPosition.x, -99f, tap_button.localPosition.z);
		StartCoroutine ("reset_tap");
		count++;
		// Every tap raises the drain rate, so longer play needs faster tapping; on level 0 the
		// next lines override it to 0.25, and a tap adds 0.35 instead of 0.25.
		speed_difficulty += 0.015f;
		if (game_level == 0) {
			speed_difficulty = 0.25f;
			mySlider.value += 0.35f;
		} else {
			mySlider.value += 0.25f;
		}
	}

	IEnumerator reset_tap()
	{
		yield return new WaitForSeconds (0.1f);
		tap_button.localPosition = new Vector3 (tap_button.localPosition.x, -91, tap_button.localPosition.z);
	}

}
