using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// On "_GameSettings" in every scene: the player's money, items, kittens and dreams. The values
/// live in PlayerPrefs, so each scene's copy reads the same ones, even in another script's Awake.
/// </summary>
public class GameSettingsScript : MonoBehaviour
{
	/// <summary>
	/// The four item categories, then each laser kind as its item-shop reference. Wool is 0, 1, 2
	/// and 13, food 6 to 9, litter 20 to 23. Lasers: 5 is the free one, 3, 4 and 14 the ones the
	/// item shop locks until days 2, 4 and 8, then 10 and 11.
	/// </summary>
	public enum items { wool, laser, food, poop,
		laser_white = 5, laser_blue = 3, laser_red = 4, laser_colorful = 14, laser_rosy = 10, laser_ball = 11 };

	// The room's kittens, set by GenerateKittenScript; the shop scenes read their references.
	public static KittenControllerScript first_kitten;
	public static KittenControllerScript second_kitten;

	// Money labels of this scene, where it shows them.
	public UILabel label_gold;
	public UILabel label_emerald;
	public CountStarsScript count_stars;
	// The copy of the scene now loaded: scripts kept from an earlier scene hold their own copy,
	// and a money change they make shows on these labels.
	static GameSettingsScript shown;

	// Body material of each kitten type 0 to 6.
	public Material[] material_body;

	public KittenControllerScript kitten_selected;
	// Kitten type of references 0 and 1.
	public int[] my_kittens;
	// Dreams played since the last sleep: game[reference] the run, game[reference + 3] the snow.
	public bool[] game;

	// Active item of each category for a new player: wool 0, the white laser, food 6, litter 20.
	private int[] default_item = { 0, (int)items.laser_white, 6, 20 };
	// Power 1 to 3 of each item-shop reference 0 to 23 (each category's first item 1, then 2,
	// then 3; lasers follow the laser game's levels).
	private int[] power_ref = { 1, 2, 3, 2, 2, 1, 1, 2, 3, 3, 3, 3, 1, 3, 3, 1, 1, 1, 1, 1, 1, 2, 3, 3 };
	// Uses of each category for a new player and after buying its item.
	private const int FULL_USES = 10;

	void Awake(){
		shown = this;
		my_kittens = new int[2];
		for(int i = 0; i < my_kittens.Length; i++){
			my_kittens[i] = PlayerPrefs.GetInt("my_kittens" + i, 0);
		}
		game = new bool[6];
		for(int i = 0; i < game.Length; i++){
			game[i] = PlayerPrefs.GetInt("game" + i, 0) == 1;
		}
	}

	void Start(){
		RefreshMoney();
	}

	#region Money
	public int gold {
		get { return PlayerPrefs.GetInt("gold", 0); }
		set {
			PlayerPrefs.SetInt("gold", value);
			RefreshMoney();
		}
	}

	public int emerald {
		get { return PlayerPrefs.GetInt("emerald", 0); }
		set {
			PlayerPrefs.SetInt("emerald", value);
			RefreshMoney();
		}
	}

	// Saved where CountStarsScript reads it.
	public int star {
		get { return ObscuredPrefs.GetInt("star", 0); }
		set {
			ObscuredPrefs.SetInt("star", value);
			RefreshMoney();
		}
	}

	public void RefreshMoney(){
		if(shown && shown != this){
			shown.RefreshMoney();
			return;
		}
		if(label_gold){
			label_gold.text = gold + "";
		}
		if(label_emerald){
			label_emerald.text = emerald + "";
		}
		if(count_stars){
			count_stars.Refresh();
		}
	}
	#endregion

	#region Items
	public int get_item_active(items c){
		return PlayerPrefs.GetInt("item_active" + (int)c, default_item[(int)c]);
	}

	/// <summary>
	/// Makes the item active and refills its category's uses. This is how the item shop's
	/// purchase reports its task (a slot machine prize comes here too).
	/// </summary>
	public void set_item_active(items c, int reference){
		PlayerPrefs.SetInt("item_active" + (int)c, reference);
		if(c == items.wool){
			nbr_wool = FULL_USES;
			TaskScript.valid_task(TaskScript.list_task.buy_ball_wool);
		} else if(c == items.laser){
			nbr_laser = FULL_USES;
			TaskScript.valid_task(TaskScript.list_task.buy_laser);
		} else if(c == items.food){
			nbr_food = FULL_USES;
			TaskScript.valid_task(TaskScript.list_task.buy_kibble);
		} else if(c == items.poop){
			nbr_poop = FULL_USES;
			TaskScript.valid_task(TaskScript.list_task.buy_litter);
		}
	}

	public int get_power_item(items c){
		return get_power_item_ref(get_item_active(c));
	}

	public int get_power_item_ref(int reference){
		return power_ref[reference];
	}

	public int nbr_food {
		get { return PlayerPrefs.GetInt("nbr_food", FULL_USES); }
		set { PlayerPrefs.SetInt("nbr_food", value); }
	}

	public int nbr_poop {
		get { return PlayerPrefs.GetInt("nbr_poop", FULL_USES); }
		set { PlayerPrefs.SetInt("nbr_poop", value); }
	}

	public int nbr_laser {
		get { return PlayerPrefs.GetInt("nbr_laser", FULL_USES); }
		set { PlayerPrefs.SetInt("nbr_laser", value); }
	}

	public int nbr_wool {
		get { return PlayerPrefs.GetInt("nbr_wool", FULL_USES); }
		set { PlayerPrefs.SetInt("nbr_wool", value); }
	}
	#endregion

	#region Kittens
	public int kitten_count {
		get { return PlayerPrefs.GetInt("kitten_count", 0); }
	}

	// The next kitten gets the next reference: 0 from the tutorial, 1 from the kitten shop.
	public void add_cat(int type){
		int reference = kitten_count;
		my_kittens[reference] = type;
		PlayerPrefs.SetInt("my_kittens" + reference, type);
		PlayerPrefs.SetInt("kitten_count", reference + 1);
	}

	public Material get_material_body(int reference){
		return material_body[my_kittens[reference]];
	}

	// Tells the dream scenes whose look to wear.
	public int last_kitten_reference {
		get { return PlayerPrefs.GetInt("last_kitten_reference", 0); }
	}

	public void define_last_kitten(KittenControllerScript kitten){
		kitten_selected = kitten;
		PlayerPrefs.SetInt("last_kitten_reference", kitten.get_reference());
	}

	public string nameFirstKitten {
		get { return PlayerPrefs.GetString("nameFirstKitten", ""); }
		set { PlayerPrefs.SetString("nameFirstKitten", value); }
	}
	#endregion

	#region Dreams
	// g is 0 for the run, 1 for the snow.
	public void play_game(int reference, int g){
		save_game(reference + 3 * g, true);
	}

	public void wake_up_kitten(int reference){
		save_game(reference, false);
		save_game(reference + 3, false);
	}

	private void save_game(int i, bool played){
		game[i] = played;
		PlayerPrefs.SetInt("game" + i, played ? 1 : 0);
	}

	// 1 once the run tutorial is done.
	public int tuto_run {
		get { return PlayerPrefs.GetInt("tuto_run", 0); }
		set { PlayerPrefs.SetInt("tuto_run", value); }
	}
	#endregion
}
