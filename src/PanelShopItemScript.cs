/*
 * Runs the item shop screen. A tab method picks the item category and drops any selection.
 * select_item then shows one reference's model, stat, bonus and price, and locks it by day count.
 * buy_item charges gold or emeralds for the last selected reference and activates the item in the
 * shared settings. reference_go and priceItems share one index, so both must cover every reference
 * the buttons send. Escape or go_home fades out and loads the main level once.
 */
using UnityEngine;
using System.Collections;

public class PanelShopItemScript : MonoBehaviour {

	public GameObject[] reference_go;
	public int[] priceItems;
	public GameObject[] panel_items;

	public UISprite spriteStat;

	public UILabel labelStat;
	public UILabel labelPrice;
	public UILabel labelBonusGold;

	public GameObject parentBuyButton;
	public GameObject parentStatsButton;

	public UISprite sprite_gold;

	public TweenScale tweenScaleNoMoney;

	public TweenPosition tweenPositionItemPurchasedPanel;

	public AudioClip caisse_sound;

	public FadingScript fadingScript;

	public GameObject[] all_button;
	
	public UILabel label_day;

	public PanelInAppScript panelInapp;
	public PanelInAppScript panelInappGold;

	/// <summary>
	/// Category set by the tab methods. buy_item passes it to set_item_active, so a tab must be
	/// chosen before buying.
	/// </summary>
	private GameSettingsScript.items curr_item;

	/// <summary>
	/// Index stored by select_item and read by buy_item for both price and activation.
	/// </summary>
	private int last_reference;
	private GameSettingsScript settings;

	/// <summary>
	/// Currency for the current selection: true charges emeralds, false charges gold.
	/// </summary>
	private bool emerald;

	void Awake () {
		settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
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

	public void select_item(int reference, bool em){
		this.emerald = em;
		if(!parentBuyButton.activeInHierarchy){
			NGUITools.SetActive(this.parentBuyButton, true);
		}

		Debug.Log(reference);
		
		check_item(reference);

		if(!parentStatsButton.activeInHierarchy){
			parentStatsButton.SetActive(true);
		}

		last_reference = reference;

		desactive_all_items();
		reference_go[reference].SetActive(true);
		// Power levels 1 to 3 map to +, ++ or +++ and to bonuses of +150, +400 or +650. Any other
		// level shows the text error in both labels.
		labelStat.text = int_to_plus(settings.get_power_item_ref(reference));
		labelBonusGold.text = int_to_gold(settings.get_power_item_ref(reference));
		labelPrice.text = priceItems[reference] + "";

		// Wool and laser share the mood icon. An unmatched category keeps the previous sprite.
		if(curr_item == GameSettingsScript.items.wool){
			spriteStat.spriteName = "icon_mood";
		} else if (curr_item == GameSettingsScript.items.laser){
			spriteStat.spriteName = "icon_mood";
		} else if (curr_item == GameSettingsScript.items.food){
			spriteStat.spriteName = "icon_hunger";
		} else if (curr_item == GameSettingsScript.items.poop){
			spriteStat.spriteName = "icon_poop_panel";
		}
		
		if(this.emerald){
			this.sprite_gold.spriteName = "gemmes";
		} else {
			this.sprite_gold.spriteName = "gold_piece";
		}
	}
	
	/// <summary>
	/// A day-gated reference shows its unlock day and swaps all_button[0] for all_button[1]. For
	/// example, reference 2 on day 4 shows day 6 and stays locked. References not listed are never
	/// locked. The day count defaults to 1 when never stored.
	/// </summary>
	private void check_item (int reference){
		int day = PlayerPrefs.GetInt("nbr_day", 1);
		bool locked = true;
		if(reference == 1 && day < 3){
			label_day.text = LanguageScript.get_string(0) + " " + 3;
		} else if(reference == 2 && day < 6){
			label_day.text = LanguageScript.get_string(0) + " " + 6;
		} else if(reference == 3 && day < 2){
			label_day.text = LanguageScript.get_string(0) + " " + 2;
		} else if(reference == 4 && day < 4){
			label_day.text = LanguageScript.get_string(0) + " " + 4;
		} else if(reference == 14 && day < 8){
			label_day.text = LanguageScript.get_string(0) + " " + 8;
		} else if(reference == 7 && day < 3){
			label_day.text = LanguageScript.get_string(0) + " " + 3;
		} else if(reference == 8 && day < 7){
			label_day.text = LanguageScript.get_string(0) + " " + 7;
		} else if(reference == 21 && day < 5){
			label_day.text = LanguageScript.get_string(0) + " " + 5;
		} else if(reference == 22 && day < 9){
			label_day.text = LanguageScript.get_string(0) + " " + 9;
		} else {
			locked = false;
		}

		if(locked){
			all_button[0].SetActive(false);
			all_button[1].SetActive(true);
		} else {
			all_button[0].SetActive(true);
			all_button[1].SetActive(false);
		}
	}
	
	public void buy_item(){
		// Gold path: holding 500 gold with a price of 300 leaves 200 and activates the item.
		// Otherwise the gold purchase panel opens. Only one of the two blocks below acts, since
		// both test the emerald flag.
		if(!this.emerald && settings.gold >= priceItems[last_reference]){
			AudioSource.PlayClipAtPoint(caisse_sound, Vector3.zero);
			toggle_purchased ();

			settings.gold -= priceItems[last_reference];

			settings.set_item_active(curr_item, last_reference);
			NGUITools.SetActive(parentBuyButton, false);
			parentStatsButton.SetActive(false);
			Send_analytics(last_reference);
		} else if(!this.emerald){
			this.panelInappGold.Toggle();
		}


		if(this.emerald && settings.emerald >= priceItems[last_reference]){
			AudioSource.PlayClipAtPoint(caisse_sound, Vector3.zero);
			toggle_purchased ();

			settings.emerald -= priceItems[last_reference];
			
			settings.set_item_active(curr_item, last_reference);
			NGUITools.SetActive(parentBuyButton, false);
			parentStatsButton.SetActive(false);
			Send_analytics(last_reference);
		} else if(this.emerald){
			this.panelInapp.Toggle();
		}

	}

	private void Send_analytics (int reference) {
	}

	/// <summary>
	/// Stopping the coroutine first restarts the 1.5 second timer. Repeated purchases keep the
	/// banner out until 1.5 seconds after the last one.
	/// </summary>
	private void toggle_purchased () {
		this.tweenPositionItemPurchasedPanel.PlayForward();
		
		StopCoroutine("toggle_back_item_purchased");
		StartCoroutine("toggle_back_item_purchased");
	}
	
	IEnumerator toggle_back_item_purchased () {
		
		yield return new WaitForSeconds(1.5f);
		
		tweenPositionItemPurchasedPanel.PlayReverse();
	}

	private string int_to_gold (int power) {
		if(power == 1){
			return "+150";
		} else if(power == 2){
			return "+400";
		} else if(power == 3){
			return "+650";
		} else {
			return "error";
		}
	}

	private string int_to_plus (int power) {
		if(power == 1){
			return "+";
		} else if(power == 2){
			return "++";
		} else if(power == 3){
			return "+++";
		} else {
			return "error";
		}
	}
	
	public void active_wool () {
		desactive_all_panel_items();
		panel_items[0].SetActive(true);
		curr_item = GameSettingsScript.items.wool;
	}
	public void active_laser () {
		desactive_all_panel_items();
		panel_items[1].SetActive(true);
		curr_item = GameSettingsScript.items.laser;
	}
	public void active_eat () {
		desactive_all_panel_items();
		panel_items[2].SetActive(true);
		curr_item = GameSettingsScript.items.food;
	}
	public void active_poop () {
		desactive_all_panel_items();
		panel_items[3].SetActive(true);
		curr_item = GameSettingsScript.items.poop;
	}
	
	private void desactive_all_items () {
		foreach (GameObject go in reference_go){
			if(go.activeInHierarchy){
				go.SetActive(false);
			}
		}
	}
	
	private void desactive_all_panel_items () {
		// A tab switch drops the selection, as a purchase does: a buy follows a selection in the tab shown.
		NGUITools.SetActive(parentBuyButton, false);
		parentStatsButton.SetActive(false);
		foreach (GameObject go in panel_items){
			if(go.activeInHierarchy){
				go.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Set by the first go_home. Escape is read every frame while held, and this flag lets only one
	/// fade start.
	/// </summary>
	private bool loadGame;

	public void go_home () {
		if(loadGame == false){
			StartCoroutine(return_house_cour());
		}
	}
	
	IEnumerator return_house_cour () {
		loadGame = true;
		// BeginFade returns the fade length, which is waited out before the level loads.
		float fadeTime = this.fadingScript.BeginFade(1);
		yield return new WaitForSeconds(fadeTime);

		Application.LoadLevel("level");
	}
}
