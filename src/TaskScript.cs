using UnityEngine;
using System.Collections;

public class TaskScript : MonoBehaviour
{

	GameSettingsScript settings;

	private static int task_1;
	private static int task_2;
	private static int task_3;
	private static int pos_task;
	private static int[] valided_task;	
	private static int notif_count;
	private static GameObject notif_go;
	private static UILabel notif_label;

	public TweenScale tweenScale;

	public enum list_task {wool_1_star, wool_2_star, wool_3_star, //3
						  laser_1_star, laser_2_star, laser_3_star, //3         - 6
						  cat_tree_1_star, cat_tree_2_star, cat_tree_3_star, //3 - 9
						  kibble_1_star, kibble_2_star, kibble_3_star, //3       - 12
						  litter_1_star, litter_2_star, litter_3_star, //3       - 15
						  full_happy, full_food, full_poop, full_clean, //4       - 19
						  visit_pet_store, visit_outfit, //2   - 21
						  buy_kibble, buy_ball_wool, buy_laser, buy_litter, buy_hat, //5  - 26
						  slots_machine_12, pet_cat, take_picture, play_mirror, play_laser, //5       - 31
						  dream_run_10000, bells_dream_10000, use_all_soap, play_dreams }; //4 - 35
	public bool[] can_repeat;
	public GameObject prefab_task;
	public GameObject panel_task;
	public GameObject[] all_task_go;
	public static TaskElementScript[] all_task_script;

	public list_task[] first_order;
	private int first_time = 1;

	public AudioClip gold_audio;
	private static GameObject arrow;

	private static GoldJumpTaskScript[] all_gold_jump;

	private int reward_gold;

	private bool exist;

	void Awake(){
		if (!exist) {
			exist = true;
			DontDestroyOnLoad (this.gameObject);
		} else {
			DestroyImmediate (this.gameObject);
		}

		settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();

		arrow = GameObject.Find ("arrow_show_task");
		arrow.SetActive (false);

		notif_go = GameObject.Find("notif_red");
		notif_label = notif_go.GetComponentInChildren<UILabel>();
		notif_count = 0;

		first_time = PlayerPrefs.GetInt ("first_time", 1);

		define_repeatable_task();
		define_tasks_order ();

		// Default 3 is the next index into first_order, because the default slot tasks 0, 23 and
		// 15 are first_order[0], [1] and [2] (wool_1_star, buy_laser, full_happy).
		pos_task = PlayerPrefs.GetInt ("pos_task", 3); //watchout it's equal to 3
		task_1 = PlayerPrefs.GetInt ("task_1", 0);
		task_2 = PlayerPrefs.GetInt ("task_2", 23);
		task_3 = PlayerPrefs.GetInt ("task_3", 15);
		valided_task = new int[3];
		valided_task [0] = PlayerPrefs.GetInt ("valided_task_1", 0);
		valided_task [1] = PlayerPrefs.GetInt ("valided_task_2", 0);
		valided_task [2] = PlayerPrefs.GetInt ("valided_task_3", 0);

		// The badge count is rebuilt from the saved flags, so it matches tasks finished but not
		// yet collected in an earlier session.
		foreach (int i in valided_task) {
			if (i == 1) {
				notif_count += 1;
			}
		}

		all_task_script = new TaskElementScript[3];
		all_task_go = new GameObject[3];

		// Slot i is tied to valided_task[i], all_gold_jump[i] and the saved keys task_(i+1) and
		// valided_task_(i+1).
		for (int i = 0; i < all_task_go.Length; i++) {
			all_task_go [i] = Instantiate (prefab_task);
			all_task_go [i].transform.parent = panel_task.transform;
			all_task_go [i].transform.localScale = new Vector3 (1, 1, 1);
			all_task_script [i] = all_task_go[i].GetComponent<TaskElementScript>();
			all_task_script [i].reference = i;
		}

		// The three rows are stacked 75 units apart, top to bottom.
		all_task_go[0].transform.localPosition = new Vector3 (0, 75, 0);
		all_task_go [1].transform.localPosition = new Vector3 (0, 0, 0);
		all_task_go [2].transform.localPosition = new Vector3 (0, -75, 0);

		refresh_notif ();

		reward_gold = 10;

		all_gold_jump = new GoldJumpTaskScript[3];

		all_gold_jump [0] = GameObject.Find ("anim_gold_1").GetComponent<GoldJumpTaskScript> ();
		all_gold_jump [1] = GameObject.Find ("anim_gold_2").GetComponent<GoldJumpTaskScript> ();
		all_gold_jump [2] = GameObject.Find ("anim_gold_3").GetComponent<GoldJumpTaskScript> ();

	}

	void define_repeatable_task(){ //les taches qui peuvent √™tre r√©p√©t√©
		// Size 35 matches the 35 list_task values, indices 0 to 34.
		can_repeat = new bool[35];

		for (int i = 0; i < can_repeat.Length; i++) {
			can_repeat [i] = false;
		}

		can_repeat [1] = true; //wool 2 stars
		can_repeat [2] = true; //wool 3 stars
		can_repeat [4] = true; //laser 2 stars
		can_repeat [5] = true; //laser 3 stars
		can_repeat [7] = true; //cat tree 2 stars
		can_repeat [8] = true; //cat tree 3 stars
		can_repeat [10] = true; //kibble 2 stars
		can_repeat [11] = true; //kibble 3 stars
		can_repeat [13] = true; //litter 2 stars
		can_repeat [14] = true; //litter 3 stars
		can_repeat [15] = true; //full_happy;
		can_repeat [16] = true; //full_food;
		can_repeat [17] = true; //full_poop;
		can_repeat [18] = true; //full_clean;
		can_repeat [21] = true; // buy kibble
		can_repeat [22] = true; // buy ball
		can_repeat [23] = true; // buy laser
		can_repeat [24] = true; // buy litter
		can_repeat [26] = true; // slots machine 12;
		can_repeat [27] = true; // pet_cat;
		can_repeat [31] = true; // play_dream_run
		can_repeat [32] = true; // play_dream_run
		can_repeat [33] = true; // use_all_soap
		can_repeat [34] = true; // play_dreams

	}

	/// <summary>
	/// Returns a repeatable task that is in none of the three slots, so t itself is also excluded.
	/// With 24 repeatable tasks and at most 3 shown, at least 21 candidates remain and the loop
	/// ends.
	/// </summary>
	public int give_me_task(int t){ //second argument : index not available
		int new_task = t;
		while(new_task == t){
			// The int overload excludes the upper bound, so this gives 0 to 34.
			new_task = Random.Range (0, 35);												
			if(!can_repeat[new_task] || new_task == task_1 || new_task == task_2 || new_task == task_3){
				new_task = t; //si la tache est d√©j√† la, on chope une autre jusqu'a ce que ce soit la bonne
			}
		}
		return new_task;
	}

	void define_tasks_order(){
		// Holds 20 entries; change_task reads them while pos_task <= 19, then switches to random
		// repeatable tasks.
		first_order = new list_task[20];
		first_order [0] = list_task.wool_1_star;
		first_order [1] = list_task.buy_laser;
		first_order [2] = list_task.full_happy; // FIRST TIME at full happy
		first_order [3] = list_task.play_laser; //you play with laser for first time
		first_order [4] = list_task.visit_pet_store; //you visit pet store for the first time

		first_order [5] = list_task.laser_1_star;
		first_order [6] = list_task.buy_litter; //you buy a toilet 
		first_order [7] = list_task.litter_1_star;
		first_order [8] = list_task.full_poop;

		first_order [9] = list_task.pet_cat; //first you can pet him   
		first_order [10] = list_task.buy_ball_wool;

		first_order [11] = list_task.play_dreams; //you have play with his dream for one time
		first_order [12] = list_task.buy_kibble;

		first_order [13] = list_task.kibble_1_star;
		first_order [14] = list_task.full_food;
		first_order [15] = list_task.use_all_soap;

		first_order [16] = list_task.full_clean;
		first_order [17] = list_task.pet_cat;

		first_order [18] = list_task.cat_tree_1_star;
		first_order [19] = list_task.play_mirror; 
	}

	void Start(){
		define_task ();
		refresh_panel ();
		if (first_time == 1) {
			StartCoroutine (late_move ());
		}

	}

	IEnumerator late_move(){
		yield return new WaitForSeconds (0.2f);
		arrow.SetActive (true);
	}

	void tmp_erase(){
		// Writes the same defaults that Awake reads when no save exists; first_time is left alone.
		PlayerPrefs.SetInt ("valided_task_1", 0);
		PlayerPrefs.SetInt ("valided_task_2", 0);
		PlayerPrefs.SetInt ("valided_task_3", 0);
		PlayerPrefs.SetInt ("pos_task", 3);
		PlayerPrefs.SetInt ("task_1", 0);
		PlayerPrefs.SetInt ("task_2", 23);
		PlayerPrefs.SetInt ("task_3", 15);
	}

	public void refresh_panel(){
		// This only hides the badge. Showing it is done by refresh_notif.
		if (notif_count == 0) {
			notif_go.SetActive (false);
		}
	}

	public void collect(int reference){		
		settings.gold += reward_gold;		
		notif_count -= 1;
		notif_label.text = notif_count + "";
		if (notif_count == 0) {
			notif_go.SetActive (false);
		}		
		all_gold_jump [reference].play_animation ();
		AudioSource.PlayClipAtPoint(gold_audio, Vector3.zero);

		// Started by name, so the string overload passes reference as the single argument.
		StartCoroutine ("change_task",reference);			
	}

	IEnumerator change_task(int reference){
		// The row is hidden for one second before it gets its new task.
		all_task_script [reference].go.SetActive (false);
		yield return new WaitForSeconds (1f);
		// The collect button stays off until valid_task marks the new task.
		all_task_script [reference].button.SetActive (false);

		if (reference == 0) {
			// pos_task is shared by all slots, so fixed tasks go to whichever slot is collected
			// next, in collection order.
			if (pos_task <= 19) {
				task_1 = (int)first_order[pos_task];
			} 
			else task_1 = give_me_task(task_1);
			// The flag is saved as cleared together with the new task, so a reload does not show
			// the new task as already done.
			PlayerPrefs.SetInt ("valided_task_1", 0);
		} else if (reference == 1) {
			if (pos_task <= 19) {
				task_2 = (int)first_order[pos_task];
			} 
			else task_2 = give_me_task(task_2);
			PlayerPrefs.SetInt ("valided_task_2", 0);
		} else if (reference == 2) {
			if (pos_task <= 19) {
				task_3 = (int)first_order[pos_task];
			} 
			else task_3 = give_me_task(task_3);
			PlayerPrefs.SetInt ("valided_task_3", 0);
		}
		pos_task += 1;
		PlayerPrefs.SetInt ("task_1", task_1);
		PlayerPrefs.SetInt ("task_2", task_2);
		PlayerPrefs.SetInt ("task_3", task_3);
		PlayerPrefs.SetInt ("pos_task", pos_task);
		// Reset so valid_task can mark the new task in this slot.
		valided_task[reference] = 0;
		all_task_script[reference].go.SetActive(true);
		define_task ();
	}

	void define_task (){
		all_task_script[0].description.text = list_task_to_string(return_task(task_1));		
		all_task_script[0].gold.text = reward_gold + "";
		all_task_script[1].description.text = list_task_to_string(return_task(task_2));
		all_task_script[1].gold.text = reward_gold + "";
		all_task_script[2].description.text = list_task_to_string(return_task(task_3));
		all_task_script[2].gold.text = reward_gold + "";
	}

	list_task return_task(int p){
		return (list_task)p;
	}

	string list_task_to_string(list_task c_task){
		// Text ids start at 90: wool_1_star gives 90, play_dreams gives 124.
		return LanguageScript.get_string ((int)c_task + 90);
	}

	/// <summary>
	/// Static so gameplay scripts can report a task without a reference. Only the first matching
	/// slot not yet marked counts, so repeating an event cannot raise the badge twice.
	/// </summary>
	public static void valid_task(list_task c_task){
		if ((int)c_task == task_1 && valided_task[0] != 1) {
			valided_task [0] = 1;
			PlayerPrefs.SetInt ("valided_task_1", 1);
			notif_count += 1;
		} else if ((int)c_task == task_2 && valided_task[1] != 1) {
			valided_task [1] = 1;
			PlayerPrefs.SetInt ("valided_task_2", 1);
			notif_count += 1;
		} else if ((int)c_task == task_3 && valided_task[2] != 1) {
			valided_task [2] = 1;
			PlayerPrefs.SetInt ("valided_task_3", 1);
			notif_count += 1;
		}
		refresh_notif ();
	}

	static void refresh_notif(){
		// notif_go is tested because this static method may run when no panel object exists.
		if (notif_count != 0 && notif_go) {
			notif_go.SetActive (true);
			notif_label.text = notif_count + "";
		}

		// Buttons are only switched on here; change_task switches them off.
		if (all_task_script [0]) {
			if (valided_task [0] == 1) {
				all_task_script [0].button.SetActive (true);
			}
			if (valided_task [1] == 1) {
				all_task_script [1].button.SetActive (true);
			}
			if (valided_task [2] == 1) {
				all_task_script [2].button.SetActive (true);
			}
		}
	}

	public void Toggle_panel(){
		if (first_time == 1) {
			arrow.SetActive (false);
			// Saved so the arrow is not shown on later launches.
			PlayerPrefs.SetInt("first_time", 0);
		}
		tweenScale.Toggle ();
	}

	void Update(){
		//debug
#if UNITY_EDITOR
		if (Input.GetKeyDown (KeyCode.A)) {
			valid_task (list_task.wool_1_star);
			valid_task (list_task.wool_2_star);
			valid_task (list_task.wool_3_star);
			valid_task (list_task.laser_1_star);
			valid_task (list_task.laser_2_star);
			valid_task (list_task.laser_3_star);
			valid_task (list_task.cat_tree_1_star);
			valid_task (list_task.cat_tree_2_star);
			valid_task (list_task.cat_tree_3_star);
			valid_task (list_task.kibble_1_star);
			valid_task (list_task.kibble_2_star);
			valid_task (list_task.kibble_3_star);
			valid_task (list_task.litter_1_star);
			valid_task (list_task.litter_2_star);
			valid_task (list_task.litter_3_star);
			valid_task (list_task.full_happy);
			valid_task (list_task.full_food);
			valid_task (list_task.full_poop);
			valid_task (list_task.full_clean);
			valid_task (list_task.visit_pet_store);
			valid_task (list_task.visit_outfit);
			valid_task (list_task.buy_kibble);
			valid_task (list_task.buy_ball_wool);
			valid_task (list_task.buy_ball_wool);
			valid_task (list_task.buy_laser);
			valid_task (list_task.buy_litter);
			valid_task (list_task.buy_hat);
			valid_task (list_task.slots_machine_12);
			valid_task (list_task.pet_cat);
			valid_task (list_task.take_picture);
			valid_task (list_task.play_mirror);
			valid_task (list_task.play_laser);
			valid_task (list_task.dream_run_10000);
			valid_task (list_task.bells_dream_10000);
			valid_task (list_task.use_all_soap);
			valid_task (list_task.play_dreams);
		}
#endif
	}
}
