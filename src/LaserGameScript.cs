/*
 * Runs a timed round of the laser mini-game. It spawns waves of pooled pins, counts the ones
 * knocked down, fills a progress slider that awards stars, and hands the result back to the bottom
 * panel. Start_game resets the round and starts the clock. Update then spawns a new wave each time
 * every pin is hidden, and quille_touch hides each hit pin after a short delay. When the clock
 * runs out, a countdown offer may appear before Game_over, which ends the round once and reports
 * the stars after a pause. game_level sets the number of stars, the pins per wave and the slider
 * step.
 */
using UnityEngine;
using System.Collections;

public class LaserGameScript : MonoBehaviour 
{
	public PanelBotScript panel_bot;
	public GameObject panel_top;
	public GameObject panel_tutorial; 
	public GameObject panel_laser;
	public GameObject[] all_progress_bar;
	public UISlider[] all_slider;
	public UISprite[] all_sprite_stars;
	public ParticleSystem[] all_particles;
	public StarsScript[] all_stars;
	public AudioClip tap_sound;
	public AudioClip star_sound;
	public AudioClip applause_sound;
	public GameObject inside_panel;
	public GameObject prefab_quille;
	public LaserScript laserScript;
	public UILabel label_gold;
	public ParticleSystem particle_touch;
	public ClockScript clock;
	public bool isPlaying;
	public GameObject panel_timer;
	public UISprite circle_timer;
	public PanelNoMoneyScript panelNoMoney;
	public UILabel level_quille;
	public TweenAlpha tweenLevel;
	
	/// <summary>
	/// Wave counter shown as n/60; each add_quille call counts one wave.
	/// </summary>
	private int level_game;
	private int gold_win;
	/// <summary>
	/// Fixed pool of pins used as a ring; pins are shown and hidden, never destroyed.
	/// </summary>
	private GameObject[]all_quille;
	private QuilleScript[]all_script_quille;
	/// <summary>
	/// Update calls add_quille every frame while this is true; add_one_quille clears it, and
	/// hide_quille sets it back only once no pin is active.
	/// </summary>
	private bool can_add_quille = true;
	/// <summary>
	/// Next pool slot to reuse; it wraps to 0 after the last of the 14 pins.
	/// </summary>
	private int pos_quille;
	private int nbr_quille_down;
	private UISlider mySlider;
	private int game_level = 1;
	private GameSettingsScript settings;
	private bool finish;
	/// <summary>
	/// Time.time when the more-time offer opened; Update measures the offer's countdown from here.
	/// </summary>
	private float startTime;
	/// <summary>
	/// Set by CanLoose; while it is false, an expired clock ends the round instead of opening the
	/// offer.
	/// </summary>
	private bool can_defeat;
	private AdsManagerScript adsManager;
	
	//-----------------------------------------------------------------	
	void Awake()
	{
		// Fourteen pins are made once and reused. Each gets a back-reference, its own index as
		// reference for quille_touch and hide_quille, and the shared touch particle, then starts
		// hidden.
		all_quille = new GameObject[14];
		all_script_quille = new QuilleScript[14];
		
		for(int i=0; i < all_quille.Length; i++)
		{
			all_quille[i] = Instantiate(prefab_quille) as GameObject;
			all_quille[i].transform.parent = transform;
			all_script_quille[i] = all_quille[i].GetComponent<QuilleScript>();
			all_script_quille[i].laser_game = this;
			all_script_quille[i].reference = i;
			all_script_quille[i].particle_explode = particle_touch;
			
			all_quille[i].SetActive(false);
		}

		// GameObject.Find returns null if either named object is absent, and the GetComponent call
		// on it then throws.
		settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
		adsManager = GameObject.Find("Ads_manager_google").GetComponent<AdsManagerScript>();
		
		int d = settings.get_item_active(GameSettingsScript.items.laser);
		
		if(d == (int)GameSettingsScript.items.laser_white)
			game_level = 0;
		
		else if(d == (int)GameSettingsScript.items.laser_blue)
			game_level = 1;
				
		else if(d == (int)GameSettingsScript.items.laser_colorful)
			game_level = 2;
			
		else if(d == (int)GameSettingsScript.items.laser_ball)
			game_level = 2;
		
		game_level = 2;
	
	}

	//-----------------------------------------------------------------	
	void Start () 
	{
		
	}
	
	//-----------------------------------------------------------------	
	public void Start_game()
	{
		NGUITools.SetActive(panel_bot.gameObject, false);
		NGUITools.SetActive(panel_top, false);
		NGUITools.SetActive(panel_tutorial, false);
		finish = false;
		isPlaying = true;
		// A more-time offer left open by the last round's end or back button is closed.
		panel_timer.SetActive(false);
		nbr_quille_down = 0;
		// The round starts with 29 seconds; each wave adds 2.5 more in add_quille.
		clock.myTime = 29.0f;
		gold_win = 0;
		label_gold.text = gold_win + "";
		// level_game restarts at 0, so the first wave spawned by Update shows 1/60.
		level_game = 0;
		level_quille.text = level_game + "/60";
		tweenLevel.ResetToBeginning();
		tweenLevel.PlayForward();
		
		// The visible star slots follow game_level: one, two or three.
		if(game_level == 0)
		{
			all_stars[0].gameObject.SetActive(true);
			all_stars[1].gameObject.SetActive(false);
			all_stars[2].gameObject.SetActive(false);
		}
		else if(game_level == 1)
		{
			all_stars[0].gameObject.SetActive(true);
			all_stars[1].gameObject.SetActive(true);
			all_stars[2].gameObject.SetActive(false);
		}
		else if(game_level == 2 || game_level == 3)
		{
			all_stars[0].gameObject.SetActive(true);
			all_stars[1].gameObject.SetActive(true);
			all_stars[2].gameObject.SetActive(true);
		}

		// Only the progress bar for this game_level is shown and filled; late_end hides it again.
		all_progress_bar[game_level].SetActive(true);
		mySlider = all_slider[game_level];
		mySlider.value = 0;
		
		NGUITools.SetActive(inside_panel, true);
		NGUITools.SetActive(panel_laser, true);
		// Resetting the sprites to empty lets quille_touch award each star once per round.
		all_sprite_stars[0].spriteName = "star_empty";
		all_sprite_stars[1].spriteName = "star_empty";
		all_sprite_stars[2].spriteName = "star_empty";
		
		clock.go_start();
	}

	//-----------------------------------------------------------------	
	public void CanLoose()
	{
		can_defeat = true;	
	
	}
	
	//-----------------------------------------------------------------	
	public void button_back()
	{
		// Leaves mid-round: restores the menus, turns the laser off and reports a result of 0
		// without going through Game_over.
		NGUITools.SetActive(panel_laser, false);
		NGUITools.SetActive(inside_panel, false);
		NGUITools.SetActive(panel_bot.gameObject, true);
		NGUITools.SetActive(panel_top, true);
		NGUITools.SetActive(panel_tutorial, true);
		NGUITools.SetActive(panel_laser, false);
		isPlaying = false;
		laserScript.disable_script();
		panel_bot.Cancel_game(0);
		
	}
		
	//-----------------------------------------------------------------	
	void Update () 
	{
		if(isPlaying)
		{
			if(can_add_quille)
			{	
				add_quille();
			}
			if(panel_timer.activeInHierarchy)
			{	
				// Mathf.Lerp clamps its factor, so the ring empties linearly over 5 seconds. 2.5 s
				// after the offer opens the fill is 0.5, and at 5 s it is 0, which ends the round.
				circle_timer.fillAmount = Mathf.Lerp(1, 0, 0.2f * (Time.time - startTime));
				if(circle_timer.fillAmount == 0)
				{
					panel_timer.SetActive(false);
					Game_over();		
				}
			}
		}
	
	}
	
	//-----------------------------------------------------------------	
	void add_quille()
	{
		// The wave is counted even when this call opens the offer or ends the round instead of
		// spawning.
		level_game ++;
		level_quille.text = level_game + "/60";
		tweenLevel.ResetToBeginning();
		tweenLevel.PlayForward();
				
		// Out of time with no offer showing: a bar below 1 with can_defeat set opens the 5-second
		// offer, otherwise the round ends. Every other case adds 2.5 seconds and spawns 1, 2 or 3
		// pins by game_level.
		if(clock.get_time_left() <= 0 && panel_timer.activeInHierarchy == false)
		{
			if(mySlider.value < 1 && can_defeat)
			{
				startTime = Time.time;
				panel_timer.SetActive(true);
			}
			else
			{
				Game_over();		
			}
		}
		else
		{
			clock.myTime += 2.5f;
			
			if(game_level == 0)
			{
				add_one_quille();
				
			}
			else if(game_level == 1)
			{
				add_one_quille();
				add_one_quille();
	
			}
			else if(game_level == 2 || game_level == 3)
			{
				add_one_quille();
				add_one_quille();
				add_one_quille();
			}

		}
		
	}

	//-----------------------------------------------------------------	
	void add_one_quille()
	{
		// The spawn spot is random within local x -1.45..7.2 and z -4.6..0.65, at height -0.5.
		all_quille[pos_quille].SetActive(true);
		all_quille[pos_quille].transform.localPosition = new Vector3(Random.Range(-1.45f, 7.2f), -0.5f,Random.Range(-4.6f, 0.65f));
		can_add_quille = false;
						
		// Ring index: with 14 pins, slot 13 is followed by slot 0, so the oldest slot is reused.
		pos_quille++;
	
		if(pos_quille >= all_quille.Length)
		{
			pos_quille = 0;
		}
	
	}
		
	//-----------------------------------------------------------------	
	public void quille_touch(int reference)
	{
		// A pin calls this with its pool index. Each hit adds one gold and raises the slider by a
		// step that depends on the level.
		nbr_quille_down ++;
		StartCoroutine(hide_quille(reference));
		gold_win ++;
		label_gold.text = gold_win + "";

		// Level 0 adds 0.3 per hit, so the fourth hit reaches 1 and earns the only star.
		if(game_level == 0)
		{
			mySlider.value += 0.3f;
			
			if(mySlider.value >= 1.0f)
			{
				// The sprite-name check makes each star pay out once: the star count, sound,
				// particle and task fire only on the first crossing.
				if(all_sprite_stars[0].spriteName != "star_full")
				{
					all_particles[0].Play();
					all_sprite_stars[0].spriteName = "star_full";
					AudioSource.PlayClipAtPoint(star_sound, Vector3.zero);
					settings.star += 1;
					TaskScript.valid_task(TaskScript.list_task.laser_1_star);
				}
			}
			
		}
		else if(game_level == 1)
		{
			// Level 1 adds 0.07 per hit. The eighth hit (0.56) passes 0.5 for the first star, and
			// the fifteenth (1.05) passes 1.0 for the second.
			mySlider.value += 0.07f;
			
			if(mySlider.value >= 0.5f)
			{
				if(all_sprite_stars[0].spriteName != "star_full")
				{
					all_particles[0].Play();
					all_sprite_stars[0].spriteName = "star_full";
					AudioSource.PlayClipAtPoint(star_sound, Vector3.zero);
					settings.star += 1;
					TaskScript.valid_task(TaskScript.list_task.laser_1_star);
				}
			}
				
			if(mySlider.value >= 1.0f)
			{	
				if(all_sprite_stars[1].spriteName != "star_full")
				{
					all_particles[1].Play();
					all_sprite_stars[1].spriteName = "star_full";
					AudioSource.PlayClipAtPoint(star_sound, Vector3.zero);
					settings.star += 1;
					TaskScript.valid_task(TaskScript.list_task.laser_2_star);
				}
			}
				
		}
		else if(game_level == 2 || game_level == 3)
		{
			// Levels 2 and 3 add 0.04 per hit. The thresholds 0.33, 0.66 and 1.0 fall on the 9th,
			// the 17th and about the 25th hit, and the third star ends the round at once.
			mySlider.value += 0.04f;
			
			if(mySlider.value >= 0.33f)
			{
				if(all_sprite_stars[0].spriteName != "star_full")
				{
					all_particles[0].Play();
					all_sprite_stars[0].spriteName = "star_full";
					AudioSource.PlayClipAtPoint(star_sound, Vector3.zero);
					settings.star += 1;
					TaskScript.valid_task(TaskScript.list_task.laser_1_star);
				}
			}
				
			if(mySlider.value >= 0.66f)
			{	
				if(all_sprite_stars[1].spriteName != "star_full")
				{
					all_particles[1].Play();
					all_sprite_stars[1].spriteName = "star_full";
					AudioSource.PlayClipAtPoint(star_sound, Vector3.zero);
					settings.star += 1;
					TaskScript.valid_task(TaskScript.list_task.laser_2_star);
				}
			}
				
			if(mySlider.value >= 1.0f)
			{
				if(all_sprite_stars[2].spriteName != "star_full")
				{		
					all_particles[2].Play();
					all_sprite_stars[2].spriteName = "star_full";
					AudioSource.PlayClipAtPoint(star_sound, Vector3.zero);
					settings.star += 1;
					TaskScript.valid_task(TaskScript.list_task.laser_3_star);
					Game_over();				
				}
			}
		}
	
	}
	
	//-----------------------------------------------------------------	
	public void Buy_croquette()
	{
		// More-time purchase: shows an ad, closes the offer and restarts the clock with 10
		// seconds. isPlaying stays true, so waves resume.
		adsManager.ForceShow();
		panel_timer.SetActive(false);
		clock.myTime = 10;
		clock.go_start();
	
	}

	//-----------------------------------------------------------------	
	void Game_over()
	{
		Debug.Log("call: game over");
		// Gold is published on every call, but the finish flag lets only the first call end the
		// round.
		HandleTouchScript.bonus_gold_game = gold_win;
		
		if(finish == false)
		{
			isPlaying = false;
			finish = true;
			int level_of_win = 0;
			
			// The result is 1 if at least one pin was hit, else 0.
			if(nbr_quille_down > 0)
			{
				level_of_win = 1;
			}
			
			Debug.Log("level: " + level_of_win);
			// Started by name, which passes level_of_win as the coroutine's argument.
			StartCoroutine("late_end", level_of_win);
		}
	
	}
	
	//-----------------------------------------------------------------	
	IEnumerator late_end(int level_of_win)
	{
		// The menus come back 1.5 s after the last hit or the timeout.
		yield return new WaitForSeconds(1.5f);
			
		NGUITools.SetActive(inside_panel, false);
		NGUITools.SetActive(panel_bot.gameObject, true);
		NGUITools.SetActive(panel_top, true);
		NGUITools.SetActive(panel_tutorial, true);
		
		laserScript.disable_script();
		
		all_progress_bar[game_level].SetActive(false);
		
		// Each enabled star slot either plays its earned animation or hides; disabled slots are
		// left as they are.
		if(all_sprite_stars[0].enabled == true && all_sprite_stars[0].spriteName == "star_full")
		{
			all_stars[0].activate();
		}
		else if(all_sprite_stars[0].enabled == true)
		{
			all_stars[0].Hide();
		}
		
		if(all_sprite_stars[1].enabled == true && all_sprite_stars[1].spriteName == "star_full")
		{
			all_stars[1].activate();
		}
		else if(all_sprite_stars[1].enabled == true)
		{
			all_stars[1].Hide();
		}		
		
		if(all_sprite_stars[2].enabled == true && all_sprite_stars[2].spriteName == "star_full")
		{
			// The achievement is reported only when PanelInAppScript.amazon is false.
			if(!PanelInAppScript.amazon)
				GoogleServiceScript.valid_achievement(GoogleServiceScript.achievements.lasersight);
				
			all_stars[2].activate();
		}
		else if(all_sprite_stars[2].enabled == true)
		{
			all_stars[2].Hide();
		}		
		
		panel_bot.Cancel_game(level_of_win);
		
	}
	
	//-----------------------------------------------------------------	
	IEnumerator hide_quille(int reference)
	{
		// The hit pin stays visible for 0.5 s before it is hidden.
		yield return new WaitForSeconds(0.5f);
		
		all_quille[reference].SetActive(false);
		// Spawning reopens only when this was the last active pin.
		can_add_quille = check_all_quille_down();
		
	}
	
	//-----------------------------------------------------------------	
	bool check_all_quille_down()
	{
		// activeInHierarchy also reads false when this object or a parent is inactive.
		foreach(GameObject quille in all_quille)
		{
			if(quille.activeInHierarchy == true)
			{
				return false;
			}
		}
		
		return true;
		
	}
	
	
}
