/*
 * Runs the wool-throwing round, using a pool of four wool objects created once. Start_game resets
 * counters and panels, cast spends one wool per throw, and Next_level moves to the next layout,
 * pays one gold and fills a progress bar that grants up to three stars. When no wool is left, a
 * delayed countdown starts; if it empties, late_end tears the round down, reports gold and shows
 * the earned stars. buy_wool adds two wools after an ad, and button_back leaves the round at once.
 * Start_game must run first, because cast and Next_level rely on the kitten and progress bar it
 * sets.
 */
using UnityEngine;
using System.Collections;

public class WoolGameScript : MonoBehaviour {

	public PanelBotScript panel_bot;
	public GameObject panel_top;
	public GameObject panel_tutorial;
	public GameObject panel_wool;
	public GameObject[] all_progress;
	public UISlider[] all_slider;
	public UISprite[] all_sprite_stars;
	public ParticleSystem[] all_particles;
	public StarsScript[] all_stars;

	public AudioClip star_sound;
	public AudioClip applause_sound;

	public GameObject inside_panel;

	public GameObject prefab_wool;
	public GameObject ground;
	public GameObject[] all_level;

	public UILabel label_nbr_wool;
	public UILabel label_nbr_gold;

	public GameObject panel_timer;
	public UISprite circle_timer;

	public float speed_slider = 2.0f;

	public PanelNoMoneyScript panelNoMoney;

	private string max_wool;
	private int gold_win;

	public UILabel level_wool;
	public TweenAlpha tweenAlphaLevel;

	//0 - 1 - 2 - 3
	private int game_level = 2;
	private UISlider progress_bar;

	private GameSettingsScript settings;
	private bool isPlaying = false;
	private bool end;

	private GameObject[] all_wool;
	private int pos_wool = 0;

	private int level_game = 0;

	private int wool_left;
	private int count_wool = 0;

	private float startTime;
	
	void Awake() {
		// Both objects are looked up by name once; the pool built below is reused for every round.
		settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
		adsManager = GameObject.Find("Ads_manager_google").GetComponent<AdsManagerScript>();
		all_wool = new GameObject[4];

		for (int i =0; i < all_wool.Length; i++) {
			all_wool[i] = (GameObject)Instantiate(prefab_wool);
			all_wool[i].transform.parent = this.transform;
			all_wool[i].SetActive(false);
			// Only slot 0 is handed to the kitten, so its script and transform are cached for
			// cast.
			if (i == 0) {
				ballScript = all_wool[i].GetComponent<BallScript>();
				ballTransform = all_wool[i].transform;
			}
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (isPlaying && panel_timer.activeInHierarchy) {
			// Lerp clamps its factor to 0..1, so the ring drains linearly over 1/0.35 ≈ 2.86 s.
			// After 1 s the fill is 0.65, and once it reaches exactly 0 the round ends.
			circle_timer.fillAmount = Mathf.Lerp(1f, 0f, 0.35f * (Time.time - startTime));
			if (circle_timer.fillAmount == 0) {
				panel_timer.SetActive(false);
				Game_over();
			}
		}
	}

	public void Pre_start(){}

	public void Start_game(KittenControllerScript kittens){

		kitten_script = kittens;

		isPlaying = true;
		end = false;
		pos_wool = 0;
		count_wool = 0;
		gold_win = 0;
		all_wool [pos_wool].SetActive(true);

		if (settings.get_item_active (GameSettingsScript.items.wool) == 0) {
			game_level = 0;
		}
		if (settings.get_item_active (GameSettingsScript.items.wool) == 1) {
			game_level = 1;
		}
		if (settings.get_item_active (GameSettingsScript.items.wool) == 2) {
			game_level = 2;
		}
		if (settings.get_item_active (GameSettingsScript.items.wool) == 13) {
			game_level = 2;
		}

		// Whatever the checks above chose, game_level ends as 2, so the three-star bar and the
		// step of 0.1 apply.
		game_level = 2;

		all_progress [game_level].SetActive (true);
		progress_bar = all_slider [game_level];
		progress_bar.value = 0;

		all_stars[0].gameObject.SetActive(true);
		all_stars[1].gameObject.SetActive(true);
		all_stars[2].gameObject.SetActive(true);

		NGUITools.SetActive (inside_panel, true);
		NGUITools.SetActive (panel_wool, true);
		NGUITools.SetActive (panel_bot.gameObject, false);
		NGUITools.SetActive (panel_top , false);
		NGUITools.SetActive (panel_tutorial , false);
				
		all_sprite_stars [0].spriteName =  "star_empty";
		all_sprite_stars [1].spriteName =  "star_empty";
		all_sprite_stars [2].spriteName =  "star_empty";

		ground.SetActive(true);
		level_game = 0;
		// Layouts are shown by index in all_level; level_game counts cleared layouts from 0.
		all_level [level_game].SetActive (true);

		wool_left = 4;
		max_wool = "/4";
		label_nbr_wool.text = wool_left + max_wool;

		if (game_level == 0) {
			all_stars[0].gameObject.SetActive(true);
			all_stars[1].gameObject.SetActive(false);
			all_stars[2].gameObject.SetActive(false);
		}
		else if (game_level == 1) {
			all_stars[0].gameObject.SetActive(true);
			all_stars[1].gameObject.SetActive(true);
			all_stars[2].gameObject.SetActive(false);
		}
		else if (game_level == 2 || game_level == 3) {
			all_stars[0].gameObject.SetActive(true);
			all_stars[1].gameObject.SetActive(true);
			all_stars[2].gameObject.SetActive(true);
		}

		label_nbr_gold.text = 0 + "";
		label_nbr_wool.text = wool_left + "";

		level_wool.text = "1/60";
		tweenAlphaLevel.PlayForward ();
	}

	private void Game_over(){
		// The end flag lets the teardown coroutine start only once per round, and it stops a
		// pending countdown from reopening.
		if (!end) {
			StartCoroutine ("late_end");
		}
		end = true;
	}

	IEnumerator late_end(){
		yield return new WaitForSeconds (1.5f);
		for (int i =0; i < all_wool.Length; i++) {
			all_wool[i].SetActive(false);
		}

		for (int i =0; i < all_level.Length; i++) {
			all_level[i].SetActive(false);
		}
		ballScript.can_disable = true;

		NGUITools.SetActive (inside_panel, false);
		NGUITools.SetActive (panel_bot.gameObject, true);
		NGUITools.SetActive (panel_top , true);
		panel_tutorial.SetActive (true);

		all_progress [game_level].SetActive (false);

		ground.SetActive(false);

		HandleTouchScript.bonus_gold_game = gold_win;

		// A star sprite that is enabled but not full is hidden, and full ones call activate. The
		// third star also unlocks an achievement unless the amazon flag is set.
		if (all_sprite_stars [0].enabled && all_sprite_stars [0].spriteName == "star_full") {
			all_stars[0].activate();
		}else if(all_sprite_stars [0].enabled ){
			all_stars[0].Hide();
		}
				
		if (all_sprite_stars [1].enabled && all_sprite_stars [1].spriteName == "star_full") {
			all_stars[1].activate();
		}else if(all_sprite_stars [1].enabled ){
			all_stars[1].Hide();
		}
				
		if (all_sprite_stars [2].enabled && all_sprite_stars [2].spriteName == "star_full") {
			if(!PanelInAppScript.amazon)GoogleServiceScript.valid_achievement(GoogleServiceScript.achievements.ball_of_wool);
			all_stars[2].activate();
		}else if(all_sprite_stars [2].enabled ){
			all_stars[2].Hide();
		}
	}

	public void Next_level(){

		// Refill size depends on progress: below 0.33 the next layout gets three wools, and from
		// 0.33 on only two.
		if (progress_bar.value >= 0.33f) {
			wool_left = 2;
			max_wool = "/2";
			label_nbr_wool.text = wool_left + max_wool;
		}else {
			wool_left = 3;
			max_wool = "/3";
			label_nbr_wool.text = wool_left + max_wool;
		}

		gold_win++;
		label_nbr_gold.text = gold_win + "";

		StartCoroutine (refresh_wool ());
		level_game++;

		// The shown level number is level_game + 1 out of 60, even after layouts start repeating.
		level_wool.text = (level_game+1).ToString() + "/60";
		tweenAlphaLevel.ResetToBeginning();
		tweenAlphaLevel.PlayForward ();

		// Past the last layout a random one is picked, so play goes on without a fixed end.
		if (level_game >= all_level.Length) {
			level_game = Random.Range(0,all_level.Length);
		}
		all_level [level_game].SetActive (true);
				
		if (game_level == 0){
			progress_bar.value += 0.2f;
					
			// Each star is checked against its sprite name, so it is granted, counted in
			// settings.star and reported as a task only once per round.
			if(progress_bar.value >= 1 && all_sprite_stars[0].spriteName != "star_full"){
				all_particles[0].Play();
				all_sprite_stars[0].spriteName = "star_full";
				AudioSource.PlayClipAtPoint (star_sound, Vector3.zero);
				settings.star += 1;
				TaskScript.valid_task(TaskScript.list_task.wool_1_star);
			}
		}
				
		if (game_level == 1){
			progress_bar.value += 0.14f;
					
			if(progress_bar.value >= 0.5f && all_sprite_stars[0].spriteName != "star_full"){
				all_particles[0].Play();
				all_sprite_stars[0].spriteName = "star_full";
				AudioSource.PlayClipAtPoint (star_sound, Vector3.zero);
				settings.star += 1;
                TaskScript.valid_task(TaskScript.list_task.wool_1_star);
			}
					
			if(progress_bar.value >= 1 && all_sprite_stars[1].spriteName != "star_full"){
				all_particles[1].Play();
				all_sprite_stars[1].spriteName = "star_full";
				AudioSource.PlayClipAtPoint (star_sound, Vector3.zero);
				settings.star += 1;
                TaskScript.valid_task(TaskScript.list_task.wool_2_star);
			}
		}
				
		if (game_level == 2 || game_level == 3) {
			// With a step of 0.1, the first star needs four clears (0.3 is below 0.33) and the
			// second needs seven.
			progress_bar.value += 0.1f;

			if(progress_bar.value >= 0.33f && all_sprite_stars[0].spriteName != "star_full"){
				all_particles[0].Play();
				all_sprite_stars[0].spriteName = "star_full";
				AudioSource.PlayClipAtPoint (star_sound, Vector3.zero);
				settings.star += 1;
                TaskScript.valid_task(TaskScript.list_task.wool_1_star);
			}
					
			if(progress_bar.value >= 0.66f && all_sprite_stars[1].spriteName != "star_full"){
				all_particles[1].Play();
				all_sprite_stars[1].spriteName = "star_full";
				AudioSource.PlayClipAtPoint (star_sound, Vector3.zero);
				settings.star += 1;
                TaskScript.valid_task(TaskScript.list_task.wool_2_star);
			}
					
			if(progress_bar.value >= 1f && all_sprite_stars[2].spriteName != "star_full"){
				all_particles[2].Play();
				all_sprite_stars[2].spriteName = "star_full";
				AudioSource.PlayClipAtPoint (star_sound, Vector3.zero);
				settings.star += 1;
                TaskScript.valid_task(TaskScript.list_task.wool_3_star);
			}
		}
	}

	public void button_back(){
		for (int i =0; i < all_wool.Length; i++) {
			all_wool[i].SetActive(false);
		}

		for (int i =0; i < all_level.Length; i++) {
			all_level[i].SetActive(false);
		}

		ground.SetActive(false);

		NGUITools.SetActive (inside_panel, false);
		NGUITools.SetActive (panel_bot.gameObject, true);
		NGUITools.SetActive (panel_top , true);
				NGUITools.SetActive (panel_tutorial , true);
		NGUITools.SetActive (panel_wool , false);

		NGUITools.SetActive (panel_timer , false);

		panel_bot.Cancel_game ();
		// Clearing isPlaying makes later cast calls do nothing until Start_game runs again.
		isPlaying = false;
	}

	public void Add_tin_can_down(){
		// A falling can restarts the 4 s delay only while out of wool, so the countdown waits
		// until cans stop dropping.
		if (wool_left == 0) {
			// Stopping by name works because every run of late_panel_timer is started by name.
			StopCoroutine("late_panel_timer");
			StartCoroutine ("late_panel_timer");
		}
	}

	IEnumerator late_panel_timer(){
		yield return new WaitForSeconds (4.0f);
		// Rechecked after the wait: a purchase or the end of the round in the meantime cancels the
		// countdown.
		if (!end && wool_left == 0) {
            startTime = Time.time;
			panel_timer.SetActive (true);
		}
	}

	public void buy_wool(){
        adsManager.ForceShow();
        panel_timer.SetActive (false);

		// Adds two wools to whatever is left; starting from 0, the label reads 2/2.
		wool_left += 2;
		max_wool = "/2";
		label_nbr_wool.text = wool_left + max_wool;
		StartCoroutine (refresh_wool ());
	}

	KittenControllerScript kitten_script;

	private BallScript ballScript;
	private Transform ballTransform;

	private AdsManagerScript adsManager;

	public void cast(){

		if (isPlaying) {

			// pos_wool is 0 only on the first throw of a round, when the kitten is bound to the
			// cached first wool.
			if (pos_wool == 0) {
				kitten_script.wool_script = ballScript;
				kitten_script.wool = ballTransform;
				ballScript.Kitten_whool (kitten_script);
			}

			count_wool++;

			pos_wool++;
			// After the first throw the index cycles 1, 2, 3, 1, …, so slot 0 is not reused until
			// Start_game resets it.
			if (pos_wool >= all_wool.Length) {
				pos_wool = 1;
					}

			wool_left --;
			label_nbr_wool.text = wool_left + max_wool;

			// With wool left, the next pool slot is shown; otherwise the delayed countdown starts
			// unless the timer panel is already up.
			if(wool_left > 0){
				StartCoroutine (refresh_wool ());
			}else{
				if(!panel_timer.activeInHierarchy){
					StartCoroutine ("late_panel_timer");
				}
			}
		}
	}

	IEnumerator refresh_wool(){
		// Turns the slot at pos_wool off and, 0.1 s later, on again, reading pos_wool after the
		// wait.
		all_wool [pos_wool].SetActive (false);
		yield return new WaitForSeconds (0.1f);
		all_wool [pos_wool].SetActive (true);

	}
}
