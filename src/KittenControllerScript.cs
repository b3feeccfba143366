/*
 * Drives one virtual kitten as a state machine over the state enum: Update runs the per-frame
 * branch for curr_state, walking toward to_pos through the CharacterController and changing state
 * and Animator booleans on arrival. Idle behaviour comes from the change_state coroutine, which
 * rolls random numbers and keeps rescheduling itself. Public entry points started by menus and
 * mini-games (eating, litter, scratching post, mirror, wool, laser, sleep) stop that loop, set a
 * target and run there. Taps on the kitten select it for the camera or call it to the master
 * point, where touch gestures change its pose. Sleep start time is kept in PlayerPrefs per kitten
 * reference so a nap survives restarts, and the static on_cam flag is shared by every kitten
 * instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class KittenControllerScript : MonoBehaviour {

	/// <summary>
	/// States read by Update and change_state; the go_* states are walking phases that Update turns
	/// into the matching action once the kitten is close enough to to_pos.
	/// </summary>
	public enum state
	{
		idle_stand,
		idle_sit,
		idle_couch,

		master_call,
		master_on,
		walk,

		go_eat,
		look_eat,
		go_look_eat,
		eat,

		on_back,
		play_wool,

		play_laser,

		go_mirror,
		play_mirror,

		go_start_poop,
		go_poop,
		poop,

		go_start_scrape,
		go_scrape,
		scrape,

		go_sleep,
		sleep,
		wake_up
	};

	/// <summary>
	/// Length of a nap in seconds, compared against seconds elapsed since startSleep; 5400 is
	/// ninety minutes.
	/// </summary>
	public int timeSleep = 5400;
	public Transform kittenCallTransform;
	/// <summary>
	/// Point the kitten runs to when called; reaching it within 0.2 units switches master_call to
	/// master_on.
	/// </summary>
	public Vector3 master_transform;
	public Transform cameraTransform;

	CameraFollowScript _cameraFollow;
	MoveHeadKittenScript move_head;
	Animator kitten_animator;
	public state curr_state = state.idle_stand;
	/// <summary>
	/// Static, so one flag is shared by all kittens: call_cat sets it, and while it is true
	/// call_kitten ignores taps on any kitten.
	/// </summary>
	static bool on_cam = false;

	public ParticleSystem sleepParticles;
	PanelSleepScript panel_sleep;

	/// <summary>
	/// While true, Update starts change_state every frame; change_state clears it at once, so only
	/// one idle cycle is launched, and it is set back only when a walk ends.
	/// </summary>
	bool can_change_state = true;
	public float rate_change_state = 5f;

	public bool can_call_cat = true;
	bool master_on = false;
	Vector3 to_pos;

	KittenEmoteScript kitten_emote;
	Vector3 moveDirection = Vector3.zero;
	CharacterController controller;

	public float move_speed = 5f;
	public float damping = 2.0f;
	public float jump_speed = 12f;
	public float gravity = 30f;
	public float perspectiveZoomSpeed = 2f;

	/// <summary>
	/// Keeps strech, scratch or wash from being picked twice in a row; a normal (non-special)
	/// decision in change_state clears it.
	/// </summary>
	public bool check_double_action = false;
	public int tmp_action;
	public int action_in_action;

	Transform bowl_eat;
	bool training_stop = false;

	public HighFiveScript highFiveScript;

	public Transform wool;
	public BallScript wool_script;
	bool new_action_wool = false;
	public bool action_wool = false;
	public Transform finger;

	bool jump_laser = false;
	LaserScript laser_script;

	bool touch_laser = false;
	LaserGameScript laserGameScript;

	public Transform head_kitten;
	public string[] nameHash;

	bool double_tap = false;
	state save_state;
	public bool can_fall = false;
	bool back_from_game = false;

	bool allow_run = false;

	bool can_look_at = true;
	Camera myCamera;
	float timeWhenTouch;
	KittenCustomizeScript kittenCusto;

	/// <summary>
	/// Kitten index taken from KittenCustomizeScript, appended to the PlayerPrefs keys so each
	/// kitten keeps its own sleep data; stays 0 when that component is missing.
	/// </summary>
	int reference;
	ParticleSystem dustLitterParticles;
	public ParticleSystem peeParticles;
	public ParticleSystem pooParticles;
	bool master_on_wait;
	KittenStatsScript kittenStats;
	/// <summary>
	/// Seconds since the fixed UTC epoch used throughout this class at which the current nap began.
	/// </summary>
	int startSleep;

	public KittenControllerScript other_kitten;

	bool calcul_fall = true;

	PanelBotScript panel_bot;
	PanelDayScript panelDay;
	GameObject _tweenMenuBot;
	HandleTouchScript handleTouch;
	GameSettingsScript settings;
	bool sendInfoTuto = false;
	TutorialScript tutorialScript;

	/// <summary>
	/// Item power levels from the settings; each scales a stat reward, for example hunger gains
	/// 3000 + 2000 * food_multi on eating.
	/// </summary>
	int wool_multi, laser_multi, food_multi, poop_multi;
	PanelPotionScript panelPotion;

	/// <summary>
	/// Three waypoints walked in order during the look-at-food sequence; Update moves to the next
	/// one once within 0.8 units of the current one.
	/// </summary>
	Vector3[] eat_vector;

	public float pushPower = 1.0f;

	PoopGameScript poopGameScript;
	GriffoirGameScript griffoirGameScript;

	PanelInfoScript panelInfo;

	void Awake()
	{
		// These lookups have no null check, so objects named _GameSettings and Panel_sleep must
		// exist in the scene.
		settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();

		move_head = GetComponent<MoveHeadKittenScript>();
		kitten_emote = GetComponent<KittenEmoteScript>();
		controller = GetComponent<CharacterController>();

		cameraTransform = Camera.main.transform;
		_cameraFollow = cameraTransform.GetComponent<CameraFollowScript>();
		if (GameObject.Find ("Panel_potion"))
		{
			panelPotion = GameObject.Find ("Panel_potion").GetComponent<PanelPotionScript>();
		}
		if (GameObject.Find ("all_button_progress"))
		{
			panelInfo = GameObject.Find ("all_button_progress").GetComponent<PanelInfoScript>();
		}
		if (GameObject.Find ("Main Camera") && GameObject.Find ("Main Camera").GetComponent<HandleTouchScript>())
		{
			handleTouch = GameObject.Find ("Main Camera").GetComponent<HandleTouchScript>();
		}
		if (GameObject.Find ("Laser_game"))
		{
			laserGameScript = GameObject.Find ("Laser_game").GetComponent<LaserGameScript>();
		}
		if (GameObject.Find ("dust_litter"))
		{
			dustLitterParticles = GameObject.Find ("dust_litter").GetComponent<ParticleSystem>();
		}
		if (GameObject.Find ("_Tutorial"))
		{
			tutorialScript = GameObject.Find("_Tutorial").GetComponent<TutorialScript> ();
		}
		if (GameObject.Find ("Poop_game"))
		{
			poopGameScript = GameObject.Find("Poop_game").GetComponent<PoopGameScript>();
		}
		if (GameObject.Find ("Griffoir_game"))
		{
			griffoirGameScript = GameObject.Find("Griffoir_game").GetComponent<GriffoirGameScript>();
		}

		// Replaces the first three entries with the text of their hash codes, so the array must
		// hold at least three strings.
		nameHash[0] = nameHash[0].GetHashCode().ToString();
		nameHash[1] = nameHash[1].GetHashCode().ToString();
		nameHash[2] = nameHash[2].GetHashCode().ToString();


		myCamera = Camera.main;
		kittenStats = GetComponent<KittenStatsScript>();

		panel_sleep = GameObject.Find ("Panel_sleep").GetComponent<PanelSleepScript>();
		// The tutorial counts as finished only when the stored step is 15; otherwise tutorial
		// steps are reported as actions complete.
		if(PlayerPrefs.GetInt("tutorial", 0) != 15)
		{
			sendInfoTuto = true;
		}

		if (GameObject.Find("Panel_bot"))
		{
			panel_bot = GameObject.Find("Panel_bot").GetComponent<PanelBotScript>();
		}

		wool_multi = settings.get_power_item (GameSettingsScript.items.wool);
		laser_multi = settings.get_power_item (GameSettingsScript.items.laser);
		poop_multi = settings.get_power_item (GameSettingsScript.items.poop);
		food_multi = settings.get_power_item (GameSettingsScript.items.food);
		eat_vector = new Vector3[3];
		eat_vector [0] = new Vector3 (5f, -0.9f, -2f);
		eat_vector [1] = new Vector3 (7f, -0.9f, 1f);
		eat_vector [2] = new Vector3 (9f, -0.9f, -2f);
	}

	void OnDisable()
	{
		// OnTouch is a static event, so the handler is removed here to stop calls reaching a
		// disabled kitten; removing a handler that is not attached does nothing.
		HandleTouchScript.OnTouch -= training;
	}

	void Start () {
		if (GameObject.Find ("Panel_day")) {
			panelDay = GameObject.Find("Panel_day").GetComponent<PanelDayScript>();
		}
		if (GameObject.Find ("all_button_progress"))
		{
			_tweenMenuBot = GameObject.Find ("all_button_progress");
		}
		kitten_animator = GetComponent<Animator>();
		// Clears the shared flag when a scene starts, since a static value outlives the previous
		// scene's kittens.
		on_cam = false;

		if (GetComponent<KittenCustomizeScript>())
		{
			kittenCusto = GetComponent<KittenCustomizeScript>();
			reference = kittenCusto.reference;
		}

		var timeZero = new System.DateTime (2000, 1, 1, 8, 0, 0, System.DateTimeKind.Utc);
		// Whole seconds since the fixed UTC epoch; the same formula appears in Update and
		// time_to_sleep, so all three must stay identical.
		int sinceTimeZero = (int)(System.DateTime.UtcNow - timeZero).TotalSeconds;
		startSleep = PlayerPrefs.GetInt("startSleep" + reference, 0);
		// A stored nap that ran longer than timeSleep ends here; wake_up clears the sleep key, so
		// the check below falls through to idle_stand.
		if (PlayerPrefs.GetInt("sleep" + reference, 0) == 1 && sinceTimeZero - startSleep > timeSleep) {
			wake_up ();
			PlayerPrefs.SetInt("startSleep" + reference, 0);
		}

		// Restores a nap in progress: animator layers 1 and 2 are muted and the sleep pose is
		// shown at once with no crossfade.
		if (PlayerPrefs.GetInt("sleep" + reference, 0) == 1) {
			curr_state = state.sleep;
			can_change_state = false;
			kitten_emote.enabled = false;
			kitten_animator.SetLayerWeight(1,0);
			kitten_animator.SetLayerWeight(2,0);
			kitten_animator.SetBool("sleep", true);
			kitten_animator.CrossFade("sleep_side", 0.0f);

			if (other_kitten)
			{
				// Two sleeping spots exist; the kitten takes the second one when the other kitten
				// already sleeps or is heading to bed, matching action_sleep.
				if (other_kitten.curr_state == state.sleep || other_kitten.curr_state == state.go_sleep)
				{
					transform.position = new Vector3 (2.81f, -0.945f, 8f);
				}
				else
				{
					transform.position = new Vector3 (1.57f, -0.945f, 8.96f);
				}
			}
			else
			{
				transform.position = new Vector3 (2.1f, -0.945f, 8.5f);
				ask_camera_to_follow ();
				// A lone kitten also pulls the camera onto itself in sleep framing.
				_cameraFollow.follow_sleep();
			}


			sleepParticles.Play ();
		} else {
			curr_state = state.idle_stand;
		}
	}
	
	void Update () {
		if (can_change_state) {
			// Started by name so StopCoroutine("change_state") elsewhere can cancel it.
			StartCoroutine("change_state", 0);
		}

		if (Input.GetButtonDown ("Fire1"))
		{
			timeWhenTouch = Time.timeSinceLevelLoad;
		}
		// A press shorter than 0.1 seconds counts as a tap; longer presses are left to camera and
		// gesture handling.
		if (Input.GetButtonUp("Fire1") && Time.timeSinceLevelLoad - timeWhenTouch < 0.1f) {
			call_kitten ();
		}

		if (curr_state == state.walk) {
			kitten_walk ();
			// Reaching the random walk target resumes the idle loop by setting can_change_state so
			// the next Update starts change_state.
			if (check_magnitude (transform.position, to_pos, 0.2f)) {
				can_change_state = true;
				cancel_all_pos();
				curr_state = state.idle_stand;
			}
		}

		if (Input.GetKeyDown(KeyCode.K)) {
			Debug.Log ("on_cam " + on_cam);
		}

		if (curr_state == state.go_start_scrape) {
			kitten_walk();
			if (check_magnitude (transform.position, to_pos, 0.76f)) {
				cancel_all_pos ();
				curr_state = state.go_scrape;
				kitten_animator.SetBool ("griffoir", true);
				kitten_animator.CrossFade("griffoir_wait", 0.3f);
				// Scratching-post game only starts once the kitten is within 0.76 units of the
				// post.
				griffoirGameScript.Start_game ();
			}
		}

		if (curr_state == state.go_scrape && check_magnitude (transform.position, to_pos, 0.76f)) {
		}

		if (curr_state == state.go_start_poop) {
			kitten_walk();
			if (check_magnitude (transform.position, to_pos, 0.2f)) {
				cancel_all_pos ();
				curr_state = state.poop;
				poopGameScript.Start_game ();
				kitten_animator.CrossFade ("poop", 0.3f);
				kitten_animator.SetBool("poop", true);
			}
		}

		if (curr_state == state.go_poop) {
			kitten_walk();
			if (check_magnitude (transform.position, to_pos, 0.2f)) {
				cancel_all_pos ();
				curr_state = state.poop;
				kitten_animator.SetBool ("scrape", true);
				kitten_animator.CrossFade ("poop", 0.3f);
				// stop_poop finishes this sequence on its own timer and then sends the kitten
				// walking again.
				StartCoroutine ("stop_poop");
			}
		}

		if (curr_state == state.go_sleep) {
			kitten_walk();
			if (check_magnitude (transform.position, to_pos, 0.2f)) {
				var timeZero = new System.DateTime (2000, 1, 1, 8, 0, 0, System.DateTimeKind.Utc);
				int sinceTimeZero = (int)(System.DateTime.UtcNow - timeZero).TotalSeconds;
				PlayerPrefs.SetInt ("dream_run", 1);
				PlayerPrefs.SetInt ("dream_jump", 1);
				// The nap is timed and persisted only on arrival, so walking to bed does not count
				// toward timeSleep.
				startSleep = sinceTimeZero;
				PlayerPrefs.SetInt("startSleep" + reference, startSleep);
				PlayerPrefs.SetInt ("sleep" + reference, 1);
				if (_cameraFollow.target == head_kitten)
				{
					panel_bot.show_sleep_button ();
				}
				cancel_all_pos ();
				curr_state = state.sleep;
				StartCoroutine ("start_sleep");
				kitten_emote.enabled = false;
			}
		}

		// time_to_sleep turns zero or negative once timeSleep seconds have passed since
		// startSleep.
		if (curr_state == state.sleep && time_to_sleep () <= 0) {
			wake_up ();
		}

		if (curr_state == state.go_mirror) {
			kitten_walk();
			if (check_magnitude (transform.position, to_pos, 0.2f)) {
				// Stats change once on arrival, before the mirror animation plays.
				_tweenMenuBot.SetActive (false);
				kittenStats.my_mood += 2000;
				kittenStats.my_fur -= 500;
				kittenStats.my_sleep -= 1500;
				kittenStats.my_hunger -= 1200;
				kittenStats.my_poop -= 100;
				cancel_all_pos ();
				curr_state = state.play_mirror;
				kitten_animator.CrossFade ("play_with_mirror", 0.3f);
			}
		}

		if (curr_state == state.play_mirror) {
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 90, 0), Time.deltaTime * 5);
			// The mirror session ends when layer 0 is back in the idle state, which the animation
			// controller reaches after play_with_mirror.
			if (kitten_animator.GetCurrentAnimatorStateInfo(0).IsName("idle")) {
				_tweenMenuBot.SetActive (true);
				curr_state = state.idle_stand;
				can_call_cat = true;
				kitten_back_from_game ();
			}
		}

		if (curr_state == state.go_look_eat) {
			if (!check_magnitude (transform.position, to_pos, 0.8f)) {
				kitten_walk ();
			} else if (to_pos == eat_vector [0]) {
				to_pos = eat_vector [1];
			} else if (to_pos == eat_vector [1]) {
				move_head.active_all ();
				to_pos = eat_vector [2];
			} else if (to_pos == eat_vector[2]) {
				curr_state = state.look_eat;
				cancel_all_pos ();
				can_call_cat = true;
			}
		}

		if (curr_state == state.go_eat) {
			if (!check_magnitude (transform.position, to_pos, 0.9f)) {
				kitten_walk ();
			}
			else {
				if (sendInfoTuto)
				{
					tutorialScript.valid_step(3);
				}
				curr_state = state.eat;
				cancel_all_pos ();
				kitten_animator.SetBool ("eat", true);
				can_call_cat = true;
				// Random.Range with two ints excludes the upper bound, so this delay is 6 seconds.
				StartCoroutine ("change_state", UnityEngine.Random.Range (6, 7));
				// Example: food_multi 2 gives hunger +7000.
				kittenStats.my_hunger += 3000 + 2000 * food_multi;
				kittenStats.my_poop -= 1500;
				kittenStats.my_sleep -= 1000;
				StartCoroutine ("active_button_game", 6);
			}
		}

		if (curr_state == state.play_wool) {
			// available turning false is what ends the wool game; the rewards below are applied
			// once, then the kitten goes back to the master.
			if (wool_script.available)
			{
				play_with_wool ();
			}
			else
			{
				if (sendInfoTuto)
				{
					tutorialScript.valid_step(5);
				}
				handleTouch.power_item = wool_multi;
				kittenStats.my_mood += 1500 + 1000 * wool_multi;
				kittenStats.my_fur -= 1200;
				kittenStats.my_sleep -= 1500;
				kittenStats.my_hunger -= 1200;
				kittenStats.my_poop -= 200;
				wool.parent = null;
				move_head.reset ();
				cancel_all_pos ();
				// Stops every wool coroutine still running, then restarts the idle loop after 1
				// second.
				StopAllCoroutines ();
				calcul_fall = true;
				kitten_animator.CrossFade ("idle", 0.3f);
				StartCoroutine ("change_state", 1);
				curr_state = state.idle_stand;
				can_call_cat = true;
				kitten_back_from_game ();
			}
		}

		if (curr_state == state.play_laser) {
			if (laser_script.available)
			{
				play_with_laser();
			}
			else
			{
				move_head.reset ();
				can_call_cat = true;
			}
		}

		// Clears the jump flag once the controller lands.
		if (controller.isGrounded) {
			if (kitten_animator.GetBool("jump")) {
				kitten_animator.SetBool("jump", false);
			}
		}

		if (curr_state == state.master_call)
		{
			kitten_walk ();
			restore_zoom ();
			// Arrival at the master point: damping drops to 0.5 so turning is slow, and touch
			// gestures are routed to training.
			if (check_magnitude (transform.position, to_pos, 0.2f)) {
				if (sendInfoTuto)
				{
					tutorialScript.valid_step(0);
				}
				can_call_cat = false;
				curr_state = state.master_on;
				damping = 0.5f;
				cancel_all_pos();
				kitten_emote.define_enable = true;
				kitten_animator.SetBool("master_on", true);
				master_on = true;
				HandleTouchScript.OnTouch += training;
				training_stop = false;
			}
		}

		if (master_on == true) {
			restore_zoom ();
			// Set by kitten_back_from_game, so a kitten returning from a game greets with a
			// high-five on arrival.
			if (back_from_game) {
				back_from_game = false;
				kitten_animator.CrossFade("high_five_start", 0.3f);
			}
			// Each frame the button is held, the stand-up timer is cancelled; the next frame
			// restarts it, so the 6 seconds count from the last touch.
			if (Input.GetButton ("Fire1") && training_stop == false) {
				kitten_animator.SetBool ("lick", false);
				master_on_wait = false;
				StopCoroutine ("stand_up");
			}
			if (master_on_wait == false) {
				StartCoroutine ("stand_up", 6.0f);
			}
			// Turns to face the camera on the horizontal plane only, keeping the kitten level.
			var v3Pos = new Vector3 (cameraTransform.position.x, transform.position.y, cameraTransform.position.z);
			Quaternion rotation = Quaternion.LookRotation (v3Pos - transform.position);
			if (transform.rotation != rotation) {
				transform.rotation = Quaternion.Slerp (transform.rotation, rotation, Time.deltaTime * 5);
			}
		}

		if (Input.GetButtonDown ("Jump")) {
			kitten_animator.SetBool ("jump", true);
			moveDirection.y = jump_speed;
		}
		// Gravity accumulates into moveDirection.y every frame; kitten_walk resets the vector to
		// flat forward motion while grounded, and Move applies it scaled by the frame time.
		moveDirection.y -= gravity * Time.deltaTime;
		controller.Move (moveDirection * Time.deltaTime);
	}

	public void kitten_scrape_now()
	{
		if (curr_state == state.go_scrape) {
			// Plays the griffoir state on layer 0 from normalized time 2.0, only while the kitten
			// is already at the post.
			kitten_animator.Play ("griffoir", 0, 2.0f);
		}
	}
		
	/// <summary>
	/// Called when the scratching-post game finishes: rewards, clears poses and sends the kitten
	/// back to the master.
	/// </summary>
	public void griffoir_game_over()
	{
		_cameraFollow.zoom_out ();
		_tweenMenuBot.SetActive (true);
		kittenStats.my_mood += 3000;
		kittenStats.my_fur += 100;
		kittenStats.my_sleep -= 1500;
		kittenStats.my_hunger -= 800;
		kittenStats.my_poop -= 200;
		cancel_all_action ();
		cancel_all_pos ();
		kitten_back_from_game ();
	}

	/// <summary>
	/// Ends a running mini-game; level_of_win only matters for the laser game, where a value above
	/// zero sends the kitten to the master with a high-five and zero or less resumes the idle loop.
	/// </summary>
	public void cancel_game(int level_of_win)
	{
		if (curr_state == state.poop || curr_state == state.go_scrape) {
			_cameraFollow.zoom_out ();
		}
		cancel_all_action ();
		cancel_all_pos ();
		ask_camera_to_follow ();
		can_call_cat = true;
		if (curr_state == state.play_laser)
		{
			TaskScript.valid_task (TaskScript.list_task.play_laser);
			handleTouch.power_item = laser_multi;
			kittenStats.my_mood += 1500 + 1000 * laser_multi;
			kittenStats.my_fur -= 1200;
			kittenStats.my_sleep -= 1500;
			kittenStats.my_hunger -= 1200;
			kittenStats.my_poop -= 200;
			if (level_of_win > 0) {
				// touch_laser is set when the kitten catches the dot, so this grant needs a win in
				// which it never caught it.
				if (!touch_laser)
				{
					HFScript.valid_hf (HFScript.list_hf.no_laser);
				}
				kitten_back_from_game();
			} else {
				StartCoroutine ("change_state", 0.3f);
			}
		} else {
			curr_state = state.idle_stand;
			StartCoroutine ("change_state", 0.3f);
		}
	}

	IEnumerator active_button_game(float timer){
		yield return new WaitForSeconds(timer);
		Debug.Log ("active");
		_tweenMenuBot.SetActive (true);
	}

	void restore_zoom()
	{
		if (myCamera.fieldOfView != 60)
		{
			// Moves a fraction of the gap each frame: from 40 with speed 2 and a 0.02 s frame, the
			// view goes to 40 + 20 * 0.04 = 40.8.
			myCamera.fieldOfView = Mathf.Lerp(myCamera.fieldOfView, 60, perspectiveZoomSpeed * Time.deltaTime);
		}
	}

	/// <summary>
	/// Marks the return so high_five is kept by cancel_all_pos and the greeting plays on arrival;
	/// end_game then waits for the current play animation to finish before calling the kitten.
	/// </summary>
	void kitten_back_from_game()
	{
		back_from_game = true;
		kitten_animator.SetBool ("high_five", true);
		StartCoroutine (end_game ());
	}

	/// <summary>
	/// Steps down sit, couch, then sleep with fixed pauses; particles start 5.3 seconds after
	/// arrival in bed.
	/// </summary>
	IEnumerator start_sleep()
	{
		kitten_animator.SetBool ("sit", true);
		yield return new WaitForSeconds (0.8f);
		kitten_animator.SetBool ("couch", true);
		yield return new WaitForSeconds (1.0f);
		kitten_animator.SetLayerWeight(1,0);
		kitten_animator.SetLayerWeight(2,0);
		kitten_animator.SetBool ("sleep", true);
		yield return new WaitForSeconds (3.5f);
		sleepParticles.Play ();
	}

	IEnumerator stop_poop()
	{
		yield return new WaitForSeconds (1f);
		int tmp;
		// Integer Range excludes the maximum, so tmp is 0 or 1; during the tutorial the poo branch
		// is always taken.
		tmp = UnityEngine.Random.Range(0,2);
		if (!sendInfoTuto && tmp == 0) {
			peeParticles.Play ();
		} else {
			pooParticles.Play ();
		}
		yield return new WaitForSeconds (3.5f);
		if (!sendInfoTuto && tmp == 0) {
			peeParticles.Stop ();
		} else {
			pooParticles.Stop ();
		}
		yield return new WaitForSeconds (1f);
		dustLitterParticles.Play ();
		yield return new WaitForSeconds (4.5f);
		if (sendInfoTuto)
		{
			tutorialScript.valid_step(4);
		}
		// About 10 seconds after arrival the kitten walks off to a random point and the litter
		// reward is applied.
		move ();
		_tweenMenuBot.SetActive (true);
		can_call_cat = true;
		dustLitterParticles.Stop ();
		kitten_animator.SetBool ("scrape", false);
		kittenStats.my_poop += 4000 + 2000 * poop_multi;
		kittenStats.my_fur -= 2000;
	}

	IEnumerator stop_scrape()
	{
		yield return new WaitForSeconds (10.0f);
		can_call_cat = true;
		kitten_animator.SetBool ("griffoir", false);
		_tweenMenuBot.SetActive (true);
		kittenStats.my_mood += 300;
		kittenStats.my_fur += 1000;
		kittenStats.my_sleep -= 1500;
		kittenStats.my_hunger -= 800;
		kittenStats.my_poop -= 200;
	}

	IEnumerator end_game()
	{
		bool tmp;
		tmp = false;
		// Polls every 0.2 seconds until layer 0 is in none of the three wool animations, then
		// calls the kitten once.
		if (!(kitten_animator.GetCurrentAnimatorStateInfo(0).IsName("jump_with_wool") || kitten_animator.GetCurrentAnimatorStateInfo(0).IsName("hit_wool") || kitten_animator.GetCurrentAnimatorStateInfo(0).IsName("hit_back_foot"))) {
			Debug.Log ("1");
			call_cat ();
			tmp = true;
		}
		yield return new WaitForSeconds (0.2f);
		if (!tmp)
		{
			StartCoroutine (end_game ());
		}
	}

	/// <summary>
	/// Handler for HandleTouchScript.OnTouch while the kitten is at the master: a tap lowers the
	/// pose (standing to sit, sit to couch), roll left puts a couching kitten on its back, go up
	/// raises one step, and roll right turns it back to couch.
	/// </summary>
	public void training()
	{
		if (HandleTouchScript.curr_touch == HandleTouchScript.all_touch.nothing) {//tap
			if (kitten_animator.GetBool ("master_on")) {
				kitten_animator.SetBool ("master_on", false);
				kitten_animator.SetBool ("sit", true);
				move_head.active_all ();
				kitten_emote.define_enable = true;
				curr_state = state.idle_sit;
			} else if (curr_state == state.idle_sit) {
				move_head.active_all ();
				kitten_emote.define_enable = true;
				kitten_animator.SetBool ("couch", true);
				curr_state = state.idle_couch;
			}
		}else if (HandleTouchScript.curr_touch == HandleTouchScript.all_touch.roll_left) {//roll left
			if (curr_state == state.idle_couch) {
				move_head.idle_pos ();
				kitten_emote.define_enable = false;
				kitten_animator.SetBool ("on_back", true);
				curr_state = state.on_back;
			}
		} else if (HandleTouchScript.curr_touch == HandleTouchScript.all_touch.go_up) {//go up
			if (curr_state == state.on_back) {
				kitten_animator.SetBool ("on_back", false);
				kitten_emote.define_enable = true;
				curr_state = state.idle_couch;
			} else if (curr_state == state.idle_couch) {
				kitten_animator.SetBool ("couch", false);
				curr_state = state.idle_sit;
			} else if (curr_state == state.idle_sit) {
				curr_state = state.master_on;
				kitten_animator.SetBool ("sit", false);
				kitten_animator.SetBool("master_on", true);
				move_head.active_all();
				kitten_emote.define_enable = true;
			}
		} else if (HandleTouchScript.curr_touch == HandleTouchScript.all_touch.roll_right) {//roll right
			if (curr_state == state.on_back) {
				kitten_animator.SetBool ("on_back", false);
				kitten_emote.define_enable = true;
				curr_state = state.idle_couch;
			}
		}
	}

	/// <summary>
	/// Runs after time seconds without a touch at the master: blocks further gestures, undoes
	/// on_back, couch and sit with 0.7 second gaps, then restarts the idle loop; the kitten can be
	/// called again 7 seconds after the wait ends.
	/// </summary>
	IEnumerator stand_up(float time)
	{
		master_on_wait = true;
		yield return new WaitForSeconds (time);
		StartCoroutine ("can_call_cat_cour", 7.0f);
		training_stop = true;
		if (kitten_animator.GetBool ("on_back")) {
			kitten_animator.SetBool ("on_back", false);
		}
		yield return new WaitForSeconds (0.7f);
		if (kitten_animator.GetBool ("couch")) {
			kitten_animator.SetBool ("couch", false);
		}
		yield return new WaitForSeconds (0.7f);
		if (kitten_animator.GetBool ("sit")) {
			kitten_animator.SetBool ("sit", false);
		}
		yield return new WaitForSeconds (1.0f);
		on_cam = false;
		kitten_animator.SetBool ("lick", false);
		StartCoroutine ("change_state", 0.0f);
	}

	/// <summary>
	/// Stops every coroutine on this kitten, including change_state and stand_up, and halts motion;
	/// calcul_fall is reset because its coroutine may have been stopped while it was false.
	/// </summary>
	void reset_cat_action()
	{
		moveDirection = Vector3.zero;
		StopAllCoroutines ();
		calcul_fall = true;
		StopCoroutine("change_state");
		StopCoroutine("stand_up");
	}

	/// <summary>
	/// Gets the kitten up from its current pose before the wool game starts; the wait before
	/// switching grows with how low the pose is, from 0.5 seconds standing to 1 second on its back.
	/// </summary>
	public void go_play_wool()
	{
		if (curr_state != state.play_wool) {
			if (curr_state == state.idle_stand) {
				ask_for_stand ();
				StartCoroutine ("cat_not_ready_wool", 0.5f);
			} else if (curr_state == state.idle_couch) {
				ask_for_sit ();
				StartCoroutine ("cat_not_ready_wool", 0.7f);
			} else if (curr_state == state.idle_sit) {
				ask_for_stand ();
				StartCoroutine ("cat_not_ready_wool", 0.5f);
			} else if (curr_state == state.on_back) {
				ask_for_couch ();
				StartCoroutine ("cat_not_ready_wool", 1f);
			} else {
				StartCoroutine ("cat_not_ready_wool", 0.1f);
			}
		}
	}

	IEnumerator cat_not_ready_wool(float time)
	{
		master_on_wait = true;
		// The game, not the player, calls the kitten that ask_for_* gets up.
		StopCoroutine ("call_cat_time");
		yield return new WaitForSeconds (time);
		master_on = false;
		HandleTouchScript.OnTouch -= training; // Listener
		StopCoroutine ("change_state");
		cancel_all_pos ();
		action_wool = false;
		new_action_wool = false;
		curr_state = state.play_wool;
		// Starting target; play_with_wool then follows the ball every frame.
		to_pos = wool.position;
		run ();
		reset_cat_action ();
		move_head.idle_pos ();
	}

	public void go_play_laser()
	{
		if (curr_state != state.play_laser) {
			// The laser object is looked up on each start, so an object named laser must exist by
			// then.
			laser_script = GameObject.Find ("laser").GetComponent<LaserScript> ();
			if (curr_state == state.idle_stand) {
				ask_for_stand ();
				StartCoroutine ("cat_not_ready_laser", 0.5f);
			} else if (curr_state == state.idle_couch) {
				ask_for_sit ();
				StartCoroutine ("cat_not_ready_laser", 0.7f);
			} else if (curr_state == state.idle_sit) {
				ask_for_stand ();
				StartCoroutine ("cat_not_ready_laser", 0.5f);
			} else if (curr_state == state.on_back) {
				ask_for_couch ();
				StartCoroutine ("cat_not_ready_laser", 1f);
			} else {
				StartCoroutine ("cat_not_ready_laser", 0.1f);
			}
		}
	}

	/// <summary>
	/// Called from outside to move the laser target; play_with_laser flattens its height to the
	/// kitten's.
	/// </summary>
	public void update_pos_laser(Vector3 tmpV)
	{
		to_pos = tmpV;
	}

	IEnumerator cat_not_ready_laser(float time)
	{
		master_on_wait = true;
		// The game, not the player, calls the kitten that ask_for_* gets up.
		StopCoroutine ("call_cat_time");
		yield return new WaitForSeconds (time);
		master_on = false;
		move_head.idle_pos ();
		StopCoroutine ("change_state");
		cancel_all_pos ();
		jump_laser = false;
		curr_state = state.play_laser;
		reset_cat_action ();
		run ();
	}

	void play_with_laser()
	{
		var tmpV = to_pos;
		tmpV.y = transform.position.y;
		to_pos = tmpV;
		// Within 0.4 units the kitten pounces once; jump_laser blocks walking and further pounces
		// until jump_on_laser clears it 0.9 seconds later.
		if (check_magnitude (transform.position, to_pos, 0.4f) && jump_laser == false)
		{
			move_head.idle_pos();
			jump_laser = true;
			cancel_all_pos();
			kitten_animator.CrossFade("catch_red_dot", 0.3f);
			StartCoroutine ("jump_on_laser");
			touch_laser = true;
			laserGameScript.CanLoose ();
		}
		else if (jump_laser == false)
		{
			move_head.look_at_object (to_pos);
			kitten_walk ();
		}
	}

	IEnumerator jump_on_laser()
	{
		yield return new WaitForSeconds (0.8f);
		run();
		allow_run = true;
		kitten_animator.CrossFade("run", 0.1f);
		yield return new WaitForSeconds (0.1f);
		jump_laser = false;
	}

	/// <summary>
	/// Chases the ball and, on reaching it within 0.4 units, picks one of three plays from a roll
	/// of 0 to 99: under 20 jumps carrying the ball, 20 to 49 kicks it with the back feet, 50 and
	/// above swats it.
	/// </summary>
	void play_with_wool()
	{
		var tmpV = wool.position;
		tmpV.y = transform.position.y;
		to_pos = tmpV;
		// Walking continues while no play is running, or after a play has restarted running
		// through allow_run.
		if (action_wool == false || allow_run == true) {
			kitten_walk ();
			if (action_wool == false) {
				new_action_wool = true;
			}
			if (can_look_at) {
				move_head.look_at_object (wool.position);
			}
		}
		if (check_magnitude (transform.position, to_pos, 0.4f) && new_action_wool == true)
		{
			move_head.idle_pos();
			new_action_wool = false;
			moveDirection = Vector3.zero;
			int tmp;
			tmp = UnityEngine.Random.Range (0, 100);
			allow_run = false;
			can_look_at = false;
			StopCoroutine ("can_look_at_focus");
			StartCoroutine ("can_look_at_focus");
			action_wool = true;
			if (tmp < 20)
			{
				wool.GetComponent<Rigidbody> ().isKinematic = true;
				// The ball is made kinematic and parented to the paw so it follows the animation
				// until the coroutine releases it.
				wool.parent = finger;
				wool.transform.localPosition = new Vector3 (-0.08245569f, -0.07667606f, -0.189683f);
				wool.transform.localRotation = Quaternion.identity;
				kitten_animator.CrossFade("jump_with_wool", 0.3f);
				StartCoroutine ("wait_jump_wool");
			}
			else if (tmp < 50)
			{
				wool.GetComponent<Rigidbody> ().isKinematic = true;
				wool.parent = finger;
				wool.transform.localPosition = new Vector3 (-0.0260925f, -0.2277048f, -0.189684f);
				wool.transform.localRotation = Quaternion.identity;
				kitten_animator.SetBool ("hit_back_foot", true);
				kitten_animator.CrossFade ("hit_back_foot", 0.3f);
				StartCoroutine ("hit_back_foot");
			}
			else
			{
				kitten_animator.CrossFade("hit_wool", 0.3f);
				StartCoroutine (hit_wool ());
			}
		}
	}

	/// <summary>
	/// Stops the head tracking the ball for 2 seconds after a play; it is restarted each time so
	/// the delay counts from the latest play.
	/// </summary>
	IEnumerator can_look_at_focus(){
		can_look_at = false;
		yield return new WaitForSeconds (2f);
		can_look_at = true;
	}

	IEnumerator hit_back_foot() {
		yield return new WaitForSeconds (2f);
		wool.GetComponent<Rigidbody> ().isKinematic = false;
		wool.parent = null;
		wool_script.move ();
		kitten_animator.CrossFade ("couch_to_sit", 0.3f);
		yield return new WaitForSeconds (0.3f);
		kitten_animator.SetBool ("hit_back_foot", false);
		yield return new WaitForSeconds (0.3f);
		allow_run = true;
		kitten_animator.CrossFade ("run", 0.2f);
		yield return new WaitForSeconds (0.1f);
		// Cleared last, so the next approach to the ball can start a new play only after the
		// kitten is running again.
		action_wool = false;
	}

	IEnumerator hit_wool() {
		yield return new WaitForSeconds (0.6f);
		wool_script.move();
		allow_run = true;
		kitten_animator.CrossFade("run", 0.2f);
		yield return new WaitForSeconds (0.1f);
		action_wool = false;
	}

	IEnumerator wait_jump_wool() {
		yield return new WaitForSeconds (1f);
		wool.GetComponent<Rigidbody> ().isKinematic = false;
		wool.parent = null;
		yield return new WaitForSeconds (0.1f);
		wool_script.move_top ();
		yield return new WaitForSeconds (1f);
		wool_script.move();
		allow_run = true;
		kitten_animator.CrossFade("run", 0.2f);
		yield return new WaitForSeconds (0.1f);
		action_wool = false;
	}

	/// <summary>
	/// A first tap on a kitten the camera is not following selects it and opens a one-second
	/// double-tap window; a second tap in that window, or any tap on the followed kitten, calls it
	/// or gets it up according to its pose. Taps on layer 30 must hit kittenCallTransform, and UI
	/// touches are ignored.
	/// </summary>
	void call_kitten()
	{
		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if (!CameraInterfaceScript.raycast_touch_interface() && Physics.Raycast(ray, out hit, 200f, 1 << 30) && curr_state != state.play_mirror
			&& curr_state != state.play_wool && curr_state != state.play_laser && curr_state != state.eat
			&& double_tap == false && _cameraFollow.target != head_kitten && hit.transform == kittenCallTransform && on_cam == false
			&& FoodGameScript.isPlaying == false){
			// With two kittens, selection is refused while the other kitten is busy in any state
			// outside walking, sleeping, going to sleep and the idle poses.
			if (settings.kitten_count == 2 && other_kitten.curr_state != state.walk && other_kitten.curr_state != state.sleep
				&& other_kitten.curr_state != state.go_sleep && other_kitten.curr_state != state.idle_couch &&
				other_kitten.curr_state != state.idle_sit && other_kitten.curr_state != state.idle_stand
				&& other_kitten.curr_state != state.on_back) {
				return;
			}
			double_tap = true;
			StartCoroutine (double_tap_cour());
			ask_camera_to_follow ();
			panelPotion.KittenSelected (this);
			panelInfo.KittenSelected (this);
		} else if (!CameraInterfaceScript.raycast_touch_interface() &&
			!on_cam &&
			Physics.Raycast(ray, out hit, 200f, 1 << 30) && hit.transform == kittenCallTransform &&
			curr_state != state.play_mirror && curr_state != state.play_wool && curr_state != state.play_laser) {

			if (double_tap || _cameraFollow.target == head_kitten) {
				double_tap = false;
				Debug.Log ("@@");
				if (can_call_cat) {
					if (curr_state == state.walk) {
						call_cat ();
					} else if (curr_state == state.idle_stand) {
						// Only a kitten already playing the idle clip is called straight away;
						// otherwise ask_for_stand plays run first and calls it 0.3 seconds later.
						if (kitten_animator.GetCurrentAnimatorClipInfo (0)[0].clip.name == "idle") {
							call_cat ();
						} else {
							ask_for_stand ();
						}
						move_head.active_all ();
					} else if (curr_state == state.idle_couch) {
						ask_for_sit ();
						move_head.active_all ();
					} else if (curr_state == state.idle_sit) {
						ask_for_stand ();
						move_head.active_all ();
					} else if (curr_state == state.on_back) {
						ask_for_couch ();
					} else if (curr_state == state.sleep) {
						// Tapping a sleeping kitten opens the sleep panel with the seconds left.
						panel_sleep.toggle (this, time_to_sleep ());
					}
				}
			}
		}
	}

	/// <summary>
	/// Seconds left in the nap. Example: timeSleep 5400, startSleep 1000 and now 4000 give 5400 -
	/// 3000 = 2400; the result goes negative once the nap has run over.
	/// </summary>
	public int time_to_sleep()
	{
		var timeZero = new System.DateTime (2000, 1, 1, 8, 0, 0, System.DateTimeKind.Utc);
		int sinceTimeZero = (int)(System.DateTime.UtcNow - timeZero).TotalSeconds;
		return timeSleep - (sinceTimeZero - startSleep);
	}

	public void wake_up()
	{
		if (_cameraFollow.target == head_kitten) {
			panel_bot.reset ();
		}
		// Only the kitten with reference 0 advances the day counter, so two kittens waking do not
		// count two days.
		if (reference == 0) {
			panelDay.add_day ();
		}
		if (sendInfoTuto)
		{
			tutorialScript.valid_step(11);
		}
		kittenStats.my_sleep = 10000;
		curr_state = state.wake_up;
		PlayerPrefs.SetInt("sleep" + reference, 0);
		settings.wake_up_kitten (reference);
		StartCoroutine ("kitten_wake_up");
	}

	/// <summary>
	/// Waits 3 seconds, plays the stretch, restores animator layers 1 and 2 and restarts the idle
	/// loop after 1 more second.
	/// </summary>
	IEnumerator kitten_wake_up()
	{
		sleepParticles.Stop ();
		cancel_all_pos ();
		yield return new WaitForSeconds (3.0f);
		kitten_animator.CrossFade ("stretch", 0.3f);
		StartCoroutine("change_state", 1.0f);
		kitten_animator.SetLayerWeight(1,1);
		kitten_animator.SetLayerWeight(2,1);
		kitten_emote.enabled = true;
	}

	/// <summary>
	/// Points the camera at this kitten's head and records it as the last selected kitten; the
	/// bottom panel is switched to sleep controls when this kitten is asleep or heading there.
	/// </summary>
	public void ask_camera_to_follow()
	{

		if (curr_state == state.go_sleep) {
			panel_bot.kitten_sleep(this);
		}
		else if (curr_state == state.sleep) {
			panel_bot.kitten_sleep(this);
			panel_bot.show_sleep_button ();
		}
		else if (_cameraFollow.target != head_kitten) {
			if (settings.kitten_count >= 2) {
				if (other_kitten.curr_state == state.walk || other_kitten.curr_state == state.sleep) {
					panel_bot.reset ();
				}
			}
		}
		settings.define_last_kitten (this);
		_cameraFollow.target = head_kitten;
		_cameraFollow.follow = true;
	}

	IEnumerator double_tap_cour()
	{
		yield return new WaitForSeconds (1.0f);
		double_tap = false;
	}

	/// <summary>
	/// Each ask_for_* sets the pose state, plays a transition and queues call_cat through
	/// call_cat_time by name, so the play starters can cancel that queued call.
	/// </summary>
	void ask_for_stand()
	{
		StopCoroutine("change_state");
		cancel_all_action ();
		curr_state = state.idle_stand;
		cancel_all_pos ();
		kitten_animator.CrossFade("run", 0.3f);
		StartCoroutine ("call_cat_time", 0.3f);
	}

	void ask_for_sit()
	{
		StopCoroutine("change_state");
		cancel_all_action ();
		curr_state = state.idle_sit;
		cancel_all_pos ();
		kitten_animator.CrossFade("run", 0.3f);
		StartCoroutine ("call_cat_time", 0.3f);
	}

	/// <summary>
	/// From on its back the kitten first couches, then late_crossfade runs ask_for_sit after 1
	/// second, which queues its own call.
	/// </summary>
	void ask_for_couch()
	{
		StopCoroutine("change_state");
		cancel_all_action ();
		curr_state = state.idle_sit;
		cancel_all_pos ();
		kitten_animator.CrossFade("couch", 0.3f);
		StartCoroutine (late_crossfade(1f));
		StartCoroutine ("call_cat_time", 1.3f);
	}

	IEnumerator late_crossfade(float time)
	{
		yield return new WaitForSeconds (time);
		Debug.Log ("late_crossfade");
		move_head.active_all ();
		ask_for_sit ();
	}

	IEnumerator call_cat_time(float time)
	{
		yield return new WaitForSeconds (time);
		call_cat ();
	}

	/// <summary>
	/// Stops every coroutine, including any pending stand-up or game sequence, before sending the
	/// kitten running to master_transform.
	/// </summary>
	void call_cat()
	{
		StopCoroutine ("change_state");
		StopAllCoroutines ();
		calcul_fall = true;
		Debug.Log ("call_cat()");
		on_cam = true;
		move_head.active_all ();
		to_pos = master_transform;
		curr_state = state.master_call;
		kitten_emote.define_enable = false;
		run ();
	}

	void kitten_walk(){
		// The kitten only moves when layer 0 is in a locomotion state or a play has set allow_run,
		// so it stays put while a transition animation plays.
		if (kitten_animator.GetCurrentAnimatorStateInfo(0).IsName("trot") || kitten_animator.GetCurrentAnimatorStateInfo(0).IsName("walk") || kitten_animator.GetCurrentAnimatorStateInfo(0).IsName("run") || allow_run) {
			var to_look_at = new Vector3 (to_pos.x, transform.position.y, to_pos.z);
			Quaternion rotation = Quaternion.LookRotation(to_look_at - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
			// Starts at most one fall roll at a time; calcul_if_can_fall clears the flag while it
			// waits.
			if (calcul_fall) {
				StartCoroutine (calcul_if_can_fall ());
			}
			if (kitten_animator.GetBool("run") || kitten_animator.GetBool("trot")) {
				// On a fall the current state is saved, the kitten stops, and restor_last_state
				// puts the state back 2 seconds later so the trip resumes.
				if (can_fall) {
					can_fall = false;
					save_state = curr_state;
					moveDirection = Vector3.zero;
					curr_state = state.idle_stand;
					if (kitten_animator.GetBool("run")) {
						kitten_animator.CrossFade("fall", 0.3f);
					}
					if (kitten_animator.GetBool("trot")) {
						kitten_animator.CrossFade("fall_side", 0.3f);
					}
					StartCoroutine ("restor_last_state");
					Debug.DrawLine (transform.position, to_pos, Color.yellow);
					return;
				}
			}

			if (controller.isGrounded) {
				moveDirection = Vector3.forward;
				moveDirection = transform.TransformDirection(moveDirection);
				moveDirection *= move_speed;
			}
		}
		Debug.DrawLine (transform.position, to_pos, Color.yellow);
	}

	IEnumerator calcul_if_can_fall()
	{
		calcul_fall = false;
		yield return new WaitForSeconds (1.0f);
		int rand;
		// Range(1, 100) gives 1 to 99, so values 1 to 4 trigger a fall: 4 chances in 99 each
		// second of running or trotting.
		rand = UnityEngine.Random.Range (1, 100);
		if (rand < 5) {
			can_fall = true;
		}
		calcul_fall = true;

	}

	IEnumerator restor_last_state()
	{
		yield return new WaitForSeconds(2.0f);
		curr_state = save_state;
	}

	/// <summary>
	/// One idle decision after timer seconds. Rolls tmp_action and action_in_action from 0 to 99;
	/// low sleep forces bed and -1 skips both branches below, and a kitten that was at the master
	/// is forced to the move branch. Each chosen action schedules the next change_state itself.
	/// </summary>
	IEnumerator change_state(float timer) {
		can_change_state = false;
		yield return new WaitForSeconds (timer);
		bool in_action = false;
		moveDirection = Vector3.zero;
		tmp_action = UnityEngine.Random.Range (0, 100);
		action_in_action = UnityEngine.Random.Range (0, 100);
		if (on_cam == true && settings.kitten_count == 1) {
			on_cam = false;
		}
		if (master_on == true) {
			HandleTouchScript.OnTouch -= training; // Listener
			master_on = false;
			tmp_action = 40;
			action_in_action = 0;
		}

		if (kittenStats.my_sleep < 100) {
			action_sleep ();
			tmp_action = -1;
		}
			
		// action_in_action above 80 (one decision in five) gives a special action instead.
		if (action_in_action > 80 && tmp_action != -1) {
			// Reached for 81 to 99, 19 of the 100 outcomes; it runs a one-shot animation and
			// reschedules in 3 to 8 seconds.
			in_action = true;
			if (curr_state == state.idle_sit) {
				if (action_in_action > 75 && !check_double_action) {
					scratch ();
					check_double_action = true;
				} else {
					action_couch ();
				}
			} else if (curr_state == state.idle_couch) {
				if (action_in_action > 90 && !check_double_action) {
					wash ();
					check_double_action = true;
				} else {
					curr_state = state.on_back;
					kitten_animator.SetBool ("on_back", true);
				}
			} else if (curr_state == state.idle_stand && !check_double_action) {
				strech ();
				check_double_action = true;
			}
			StartCoroutine ("change_state", UnityEngine.Random.Range (3, 9));
		}
		// Normal branch: 0 to 69 walks (a couching kitten sits and one on its back couches
		// instead), 70 to 79 stands, 80 to 99 sits.
		if (!in_action && tmp_action != -1) {
			check_double_action = false;
			if (tmp_action < 70) {
				if (curr_state != state.idle_couch && curr_state != state.on_back) {
					move ();
				} else if (curr_state != state.on_back){
					action_sit ();
				} else {
					action_couch ();
				}
			}
			else if (tmp_action < 80) {
				action_stand ();
			}
			else if (tmp_action < 100) {
				action_sit ();
			}
		}
		yield return new WaitForSeconds(0.3f);
		// The one-shot animation flags are cleared 0.3 seconds later so they fire only once.
		cancel_all_action ();
	}

	/// <summary>
	/// Returns whether a is closer than less_than to b, and as a side effect raises damping to 10
	/// near the target so the kitten turns sharply: under 1 unit while running, under 0.8 while
	/// trotting or walking.
	/// </summary>
	bool check_magnitude(Vector3 a, Vector3 b, float less_than){
		Vector3 diff = a - b;
		float curMagnitude = diff.magnitude;

		if (kitten_animator.GetBool ("run") && curMagnitude < 1) {
			damping = 10;
		} 
		if (kitten_animator.GetBool ("trot") || kitten_animator.GetBool ("walk")) {
			if (curMagnitude < 0.8f) {
				damping = 10;
			}
		}
		if (curMagnitude < less_than) {
			return true;
		} else {
			return false;
		}
	}

	void OnControllerColliderHit(ControllerColliderHit hit)
	{
		Rigidbody body = hit.collider.attachedRigidbody;

		if (body == null || body.isKinematic) {
			return;
		}

		// pas en dessous
		if (hit.moveDirection.y < -0.3f) {
			return;
		}

		// Only bodies tagged quille are pushed, with a horizontal force of 100 times the hit
		// direction, and told they were touched.
		if (body.tag == "quille") {
			Vector3 forwardForce = new Vector3(hit.moveDirection.x, 0, hit.moveDirection.z);
			body.AddForce(100f * forwardForce);
			body.BroadcastMessage ("touch");
		}
	}

	/// <summary>
	/// Sends the kitten to bed: detaches training, picks the free sleeping spot at the kitten's own
	/// height and trots there; Update finishes the nap on arrival.
	/// </summary>
	public void action_sleep()
	{
		if (curr_state != state.sleep) {
			on_cam = false;
			if (_cameraFollow.target == head_kitten)
			{
				panel_bot.kitten_sleep(this);
			}
			master_on = false;
			HandleTouchScript.OnTouch -= training;
			StopCoroutine ("change_state");
			cancel_all_pos ();
			move_head.idle_pos ();
			if (other_kitten) {
				if (other_kitten.curr_state == state.sleep || other_kitten.curr_state == state.go_sleep) {
					to_pos = new Vector3 (2.81f, transform.position.y, 8f);
				} else {
					to_pos = new Vector3 (1.57f, transform.position.y, 8.96f);
				}
			} else {
				to_pos = new Vector3 (2.1f, transform.position.y, 8.5f);
			}
			can_call_cat = true;
			curr_state = state.go_sleep;
			cancel_all_pos();
			trot ();
			reset_cat_action ();
			ask_camera_to_follow();
		}
	}

	public void Start_game_griffoir()
	{
		on_cam = false;
		_tweenMenuBot.SetActive (false);
		master_on = false;
		StopCoroutine("change_state");
		cancel_all_pos ();
		move_head.idle_pos ();
		// Same post position as action_griffoir; the mini-game version also zooms in and only
		// starts the game on arrival.
		to_pos = new Vector3 (6.38f, transform.position.y, 9.34f);
		curr_state = state.go_start_scrape;
		ask_camera_to_follow ();
		_cameraFollow.zoom_in ();
		run ();
		reset_cat_action ();
	}

	public void action_griffoir()
	{
		on_cam = false;
		_tweenMenuBot.SetActive (false);
		master_on = false;
		StopCoroutine("change_state");
		cancel_all_pos ();
		move_head.idle_pos ();
		ask_camera_to_follow ();
		to_pos = new Vector3 (6.38f, transform.position.y, 9.34f);
		curr_state = state.go_scrape;
		cancel_all_pos();
		run ();
		reset_cat_action ();
	}

	public void Action_poop_game()
	{
		on_cam = false;
		_tweenMenuBot.SetActive (false);
		master_on = false;
		StopCoroutine("change_state");
		cancel_all_pos ();
		move_head.stop_now_purr ();
		move_head.idle_pos ();
		// Same litter position as action_poop; the mini-game version zooms in and starts the game
		// on arrival instead of the timed stop_poop sequence.
		to_pos = new Vector3 (11.3f, transform.position.y, 7.7f);
		curr_state = state.go_start_poop;
		ask_camera_to_follow ();
		_cameraFollow.zoom_in ();
		run ();
		reset_cat_action ();
	}

	public void action_poop()
	{
		on_cam = false;
		_tweenMenuBot.SetActive (false);
		master_on = false;
		HandleTouchScript.OnTouch -= training;
		StopCoroutine("change_state");
		cancel_all_pos ();
		move_head.idle_pos ();
		ask_camera_to_follow ();
		to_pos = new Vector3 (11.3f, transform.position.y, 7.7f);
		curr_state = state.go_poop;
		cancel_all_pos();
		run ();
		reset_cat_action ();
	}

	public void action_mirror()
	{
		on_cam = false;
		master_on = false;
		HandleTouchScript.OnTouch -= training;
		StopCoroutine("change_state");
		cancel_all_pos ();
		move_head.stop_now_purr ();
		move_head.idle_pos ();
		ask_camera_to_follow ();
		to_pos = new Vector3 (9.8f, transform.position.y, 1f);
		curr_state = state.go_mirror;
		cancel_all_pos();
		run ();
		reset_cat_action ();
	}

	void strech()
	{
		kitten_animator.SetBool ("strech", true);
	}

	void scratch()
	{
		kitten_emote.hide_emote_time (4);
		kitten_animator.SetBool ("scratch", true);
	}

	void wash()
	{
		kitten_emote.hide_emote_time (4);
		kitten_animator.SetBool ("wash", true);
	}

	void action_sit()
	{
		curr_state = state.idle_sit;
		cancel_all_pos ();
		kitten_animator.SetBool ("sit", true);
		StartCoroutine ("change_state", UnityEngine.Random.Range (3, 6));
	}

	void action_couch()
	{
		curr_state = state.idle_couch;
		cancel_all_pos ();
		kitten_animator.SetBool ("couch", true);
		StartCoroutine("change_state", UnityEngine.Random.Range(3, 6));
	}

	void action_stand() {
		curr_state = state.idle_stand;
		cancel_all_pos ();
		StartCoroutine("change_state", UnityEngine.Random.Range(3, 6));
	}

	/// <summary>
	/// Unlike action_eat, this walks the eat_vector waypoints and ends in look_eat rather than
	/// eating.
	/// </summary>
	public void Action_eat_game()
	{
		on_cam = false;
		_tweenMenuBot.SetActive (false);
		master_on = false;
		StopCoroutine("change_state");
		cancel_all_pos ();
		move_head.stop_now_purr ();
		move_head.idle_pos ();
		to_pos = eat_vector [0];
		curr_state = state.go_look_eat;
		run ();
		reset_cat_action ();
	}

	public void action_eat()
	{
		on_cam = false;
		_tweenMenuBot.SetActive (false);
		master_on = false;
		HandleTouchScript.OnTouch -= training;
		StopCoroutine("change_state");
		cancel_all_pos ();
		move_head.idle_pos ();
		to_pos = new Vector3 (10.5f, -0.9f, -3.89f);
		curr_state = state.go_eat;
		ask_camera_to_follow ();
		run ();
		reset_cat_action ();
	}

	/// <summary>
	/// Picks a random point on the floor at least 5 units away, retrying until the distance holds,
	/// and sets the walk state; Update ends the walk within 0.2 units.
	/// </summary>
	void move() {
		if (curr_state != state.master_call) {
			move_head.idle_pos ();
		}
		Vector3 direction = transform.position;
		Vector3 vectorToTarget = transform.position - direction;
		while (vectorToTarget.magnitude < 5) {
			direction = new Vector3 (UnityEngine.Random.Range (-3.8f, 11.5f), transform.position.y, UnityEngine.Random.Range (6, -2.5f));
			vectorToTarget = transform.position - direction;
		}
		to_pos = direction;
		curr_state = state.walk;
		int rand;
		rand = UnityEngine.Random.Range (0, 2);
		rand = 1;
		if (rand == 0) {
			walk ();
		} else if (rand == 1) {
			trot ();
		}
	}

	public void kitten_high_five()
	{
		if (kittenStats.my_sleep <= 100) {
			action_sleep ();
		}
	}

	/// <summary>
	/// Resets motion and every pose flag so a new action starts from a clean animator; high_five is
	/// kept while back_from_game is set so the greeting survives the trip to the master.
	/// </summary>
	void cancel_all_pos()
	{
		allow_run = false;
		moveDirection = Vector3.zero;
		master_on = false;
		if (!back_from_game) {
			highFiveScript.stop_high_five ();
			kitten_animator.SetBool ("high_five", false);
		}
		kitten_animator.SetBool ("walk", false);
		kitten_animator.SetBool ("master_on", false);
		kitten_animator.SetBool ("run", false);
		kitten_animator.SetBool ("sit", false);
		kitten_animator.SetBool ("couch", false);
		kitten_animator.SetBool ("trot", false);
		kitten_animator.SetBool ("eat", false);
		kitten_animator.SetBool ("on_back", false);
		kitten_animator.SetBool ("hit_back_foot", false);
		kitten_animator.SetBool ("scrape", false);
		kitten_animator.SetBool ("griffoir", false);
		kitten_animator.SetBool ("eat", false);
		kitten_animator.SetBool ("sleep", false);
		kitten_animator.SetBool ("poop", false);
		kitten_animator.SetBool ("strech", false);
		kitten_animator.SetBool ("scratch", false);
		kitten_animator.SetBool ("wash", false);
	}

	void cancel_all_action()
	{
		kitten_animator.SetBool ("strech", false);
		kitten_animator.SetBool ("scratch", false);
		kitten_animator.SetBool ("wash", false);
	}
	/// <summary>
	/// walk, trot and run differ only in the animator flag, move_speed (0.6, 1.6, 5) and damping
	/// (0.5, 1, 4); each clears all poses first.
	/// </summary>
	void walk() {
		cancel_all_pos ();
		kitten_animator.SetBool ("walk", true);
		move_speed = 0.6f;
		damping = 0.5f;
	}
	void trot() {
		cancel_all_pos ();
		kitten_animator.SetBool ("trot", true);
		move_speed = 1.6f;
		damping = 1f;
	}
	void run() {
		cancel_all_pos ();
		kitten_animator.SetBool("run", true);
		move_speed = 5f;
		damping = 4f;
	}

	IEnumerator can_call_cat_cour(float timer) {
		yield return new WaitForSeconds(timer);
		can_call_cat = true;
	}

	public int get_reference()
	{
		return reference;
	}
}
