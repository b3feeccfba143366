/*
 * Runs the kitten accessory shop. It loads which of 24 items are owned from PlayerPrefs, hides
 * some items until a given day is reached, and charges gold or gems for an item that is not owned
 * yet. last_reference_and_price stores the selected _reference, _price and currency in fields. buy
 * reads those fields, spends the currency from GameSettingsScript, marks the item owned and passes
 * it to KittenCustomizeScript.
 */
using UnityEngine;
using System.Collections;

public class PanelShopScript : MonoBehaviour
{
	public GameObject necklace;
	public GameObject hat;
	public GameObject glass;
	public GameObject ears;

	public UILabel price_label;
	public GameObject price_and_buy;

	public TweenPosition[] kitten_tween_pos;
	public UISprite[] sprite_side;
	public GameObject multiple_cat;
	public GameObject kitten;
	public GameObject parent_buy;

	public TweenPosition tweenPositionItemPurchasedPanel;
	public TweenScale panelNoMoneyScale;
	public UISprite sprite_money;

	public AudioClip caisse_sound;

	public FadingScript fadingScript;

	public GameObject button_buy;
	public GameObject button_day;
	public UILabel label_day;

	public PanelInAppScript panelInApp;
	public PanelInAppScript panelInAppGold;

	private bool loadGame;
	private bool emerald;

	private GameSettingsScript _settings;
	private int _reference;
	private int _price;
	/// <summary>
	/// Ownership flags indexed by item reference, saved under the PlayerPrefs keys "all_stuff_0" to
	/// "all_stuff_23". The array is static, so every instance shares it, and each Awake rebuilds
	/// it.
	/// </summary>
	private static bool[] all_stuff;
	private KittenCustomizeScript kitten_custo;

	void Awake()
	{
		_settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
		kitten_custo = GameObject.Find("kitten").GetComponent<KittenCustomizeScript>();



		all_stuff = new bool[24];
		int n = 0;
		for(int i = 0; i < all_stuff.Length; i++)
		{
			// Any stored value other than 1 counts as not owned, including the default 0 for a
			// missing key.
			n = PlayerPrefs.GetInt("all_stuff_" + i, 0);
			if(n == 1)
			{
				all_stuff[i] = true;
			}
			else
			{
				all_stuff[i] = false;
			}
		}

		price_and_buy.SetActive(false);
	}

	void Start()
	{
		// With one kitten, the multiple_cat group is hidden, and the kitten model is also hidden
		// if that kitten is asleep.
		if(_settings.kitten_count == 1)
		{
			if(PlayerPrefs.GetInt("sleep" + GameSettingsScript.first_kitten.get_reference(), 0) == 1)
			{
				kitten.SetActive(false);
			}
			multiple_cat.SetActive(false);
		}
		else
		{
			if(PlayerPrefs.GetInt("sleep" + GameSettingsScript.first_kitten.get_reference(), 0) == 0)
			{
				sprite_side[0].spriteName = "head_kitten_" + _settings.my_kittens[GameSettingsScript.first_kitten.get_reference()];
			}
			else
			{
				sprite_side[0].spriteName = "icon_sleep";
				// A sleeping first kitten hands the shop over to the second one.
				select_second_kitten();
			}
			if(PlayerPrefs.GetInt("sleep" + GameSettingsScript.second_kitten.get_reference(), 0) == 0)
			{
				sprite_side[1].spriteName = "head_kitten_" + _settings.my_kittens[GameSettingsScript.second_kitten.get_reference()];
			}
			else
			{
				sprite_side[1].spriteName = "icon_sleep";
			}
		}
	}

	void Update()
	{
		// GetKey is true on every frame the key is held, so the loadGame guard in go_back_home
		// stops this from starting several fades.
		if(Input.GetKey(KeyCode.Escape))
		{
			go_back_home();
		}
	}

	void toggle_purchased()
	{
		tweenPositionItemPurchasedPanel.PlayForward();
		// Stopping the coroutine by name first restarts the 1.5 second timer, so repeated
		// purchases keep the panel out until 1.5 seconds after the last one.
		StopCoroutine("toggle_back_item_purchased");
		StartCoroutine("toggle_back_item_purchased");
	}

	IEnumerator toggle_back_item_purchased()
	{
		yield return new WaitForSeconds(1.5f);
		tweenPositionItemPurchasedPanel.PlayReverse();
	}



	/// <summary>
	/// For reference -1 or an owned item, the price is hidden and the item is applied through
	/// save_stuff. Otherwise the price is shown and kept for buy. A day-locked item shows the day
	/// button instead, and the stored reference, price and currency stay unchanged.
	/// </summary>
	public void last_reference_and_price(int reference, int price, bool em)
	{
		if(check_available(reference))
		{
			button_day.SetActive(false);
			button_buy.SetActive(true);
			if(reference != -1 && !already_bough(reference))
			{
				price_and_buy.SetActive(true);
				price_label.text = price + "";
				_price = price;
				_reference = reference;
			}
			else
			{
				price_and_buy.SetActive(false);
				kitten_custo.save_stuff(reference);
			}
			emerald = em;
			if(emerald)
			{
				sprite_money.spriteName = "gemmes";
			}
			else
			{
				sprite_money.spriteName = "gold_piece";
			}
		}
		else
		{
			button_day.SetActive(true);
			button_buy.SetActive(false);
		}
	}

	/// <summary>
	/// Each gated reference has its own minimum day, read from "nbr_day" (1 when unset). A locked
	/// item writes its unlock day into label_day, and the method returns whether the "..."
	/// placeholder survived. For example, reference 8 on day 4 returns false with day 6 shown,
	/// while reference 4 has no gate and returns true.
	/// </summary>
	bool check_available(int reference)
	{
		int day = PlayerPrefs.GetInt("nbr_day", 1);
		label_day.text = "...";

		Debug.Log("reference: " + reference);

		if(reference == 0 && day < 3)
		{
			label_day.text = LanguageScript.get_string(0) + " " + 3;
		}
		else if (reference == 1 && day < 5)
		{
			label_day.text = LanguageScript.get_string(0) + " " + 5;
		}
		else if (reference == 2 && day < 7)
		{
			label_day.text = LanguageScript.get_string(0) + " " + 7;
		}
		else if (reference == 3 && day < 9)
		{
			label_day.text = LanguageScript.get_string(0) + " " + 9;
		}

		if(reference == 6 && day < 2)
		{
			label_day.text = LanguageScript.get_string(0) + " " + 2;
		}
		else if (reference == 7 && day < 4)
		{
			label_day.text = LanguageScript.get_string(0) + " " + 4;
		}
		else if (reference == 8 && day < 6)
		{
			label_day.text = LanguageScript.get_string(0) + " " + 6;
		}
		else if (reference == 9 && day < 8)
		{
			label_day.text = LanguageScript.get_string(0) + " " + 8;
		}

		if(reference == 12 && day < 3)
		{
			label_day.text = LanguageScript.get_string(0) + " " + 3;
		}
		else if (reference == 13 && day < 5)
		{
			label_day.text = LanguageScript.get_string(0) + " " + 5;
		}
		else if (reference == 14 && day < 7)
		{
			label_day.text = LanguageScript.get_string(0) + " " + 7;
		}
		else if (reference == 15 && day < 9)
		{
			label_day.text = LanguageScript.get_string(0) + " " + 9;
		}

		if(reference == 18 && day < 4)
		{
			label_day.text = LanguageScript.get_string(0) + " " + 4;
		}
		else if (reference == 19 && day < 6)
		{
			label_day.text = LanguageScript.get_string(0) + " " + 6;
		}
		else if (reference == 20 && day < 8)
		{
			label_day.text = LanguageScript.get_string(0) + " " + 8;
		}
		else if (reference == 21 && day < 10)
		{
			label_day.text = LanguageScript.get_string(0) + " " + 10;
		}


		if(label_day.text != "...")
		{
			return false;
		}
		return true;
	}

	public void select_first_kitten()
	{
		// The swap runs only when this kitten isn't already selected, because each call toggles
		// both side tweens.
		if(kitten_custo.reference != GameSettingsScript.first_kitten.get_reference())
		{
			kitten_custo.reference = GameSettingsScript.first_kitten.get_reference();
			kitten_tween_pos[0].Toggle();
			kitten_tween_pos[1].Toggle();

			// A sleeping kitten can't be dressed, so both its model and the buy controls are
			// hidden.
			if(PlayerPrefs.GetInt("sleep" + GameSettingsScript.first_kitten.get_reference(), 0) == 1)
			{
				kitten.SetActive(false);
				parent_buy.SetActive(false);
			}
			else
			{
				parent_buy.SetActive(true);
				kitten.SetActive(true);
				kitten_custo.refresh();
			}
		}
	}

	public void select_second_kitten()
	{
		if(_settings.kitten_count == 2 && kitten_custo.reference != GameSettingsScript.second_kitten.get_reference())
		{
			kitten_custo.reference = GameSettingsScript.second_kitten.get_reference();
			kitten_tween_pos[0].Toggle();
			kitten_tween_pos[1].Toggle();

			if(PlayerPrefs.GetInt("sleep" + GameSettingsScript.second_kitten.get_reference(), 0) == 1)
			{
				parent_buy.SetActive(false);
				kitten.SetActive(false);
			}
			else
			{
				parent_buy.SetActive(true);
				kitten.SetActive(true);
				kitten_custo.refresh();
			}
		}
	}


	public bool already_bough(int reference)
	{
		// reference must lie in 0 to 23.
		return all_stuff[reference];
	}

	public void buy()
	{
		// Gold and gems are two separate checks on the emerald flag, so exactly one of the four
		// branches fires per call. With 100 gold and _price 30, the gold branch leaves 70 and
		// marks _reference owned. Too little of the chosen currency opens that currency's in-app
		// panel.
		if(_settings.gold >= _price && !emerald)
		{
			AudioSource.PlayClipAtPoint(caisse_sound, Vector3.zero);
			_settings.gold -= _price;
			toggle_purchased();
			price_and_buy.SetActive(false);
			all_stuff[_reference] = true;
			PlayerPrefs.SetInt("all_stuff_" + _reference, 1);
			kitten_custo.save_stuff(_reference);

			// References 6 to 11 count toward the hat purchase task.
			if(_reference >= 6 && _reference <= 11)
			{
				TaskScript.valid_task(TaskScript.list_task.buy_hat);
			}

			Send_analytics(_reference);
		}
		else if(!emerald)
		{
			panelInAppGold.Toggle();
		}

		if(_settings.emerald >= _price && emerald)
		{
			AudioSource.PlayClipAtPoint(caisse_sound, Vector3.zero);
			_settings.emerald -= _price;
			toggle_purchased();
			price_and_buy.SetActive(false);
			all_stuff[_reference] = true;
			PlayerPrefs.SetInt("all_stuff_" + _reference, 1);
			kitten_custo.save_stuff(_reference);

			if(_reference >= 6 && _reference <= 11)
			{
				TaskScript.valid_task(TaskScript.list_task.buy_hat);
			}

			Send_analytics(_reference);
		}
		else if(emerald)
		{
			panelInApp.Toggle();
		}
	}

	private void Send_analytics(int reference)
	{
	}

	public void aff_hat()
	{
		// Every tab hides all four category groups first, so only one is visible at a time.
		hide_all();
		hat.SetActive(true);
	}

	public void aff_ears()
	{
		hide_all();
		ears.SetActive(true);
	}

	public void aff_necklace()
	{
		hide_all();
		necklace.SetActive(true);
	}

	public void aff_glass()
	{
		hide_all();
		glass.SetActive(true);
	}

	public void hide_all()
	{
		ears.SetActive(false);
		glass.SetActive(false);
		necklace.SetActive(false);
		hat.SetActive(false);
	}

	public void go_back_home()
	{
		if(!loadGame)
			StartCoroutine(return_house_cour());
	}

	IEnumerator return_house_cour()
	{
		// The flag is set before the fade, so later Escape presses return early.
		loadGame = true;

		float fadeTime = fadingScript.BeginFade(1);

		yield return new WaitForSeconds(fadeTime);

		Application.LoadLevel("level");
	}
}
