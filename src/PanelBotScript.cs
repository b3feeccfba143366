using UnityEngine;
using System.Collections;

/// <summary>
/// Bottom menu panel that starts the mini-games, spends their consumables, shows lock and empty
/// notices and fades out to other scenes.
/// </summary>
public class PanelBotScript : MonoBehaviour
{
    public ActiveWoolScript wool;
    public LaserScript laser;
    public CameraFollowScript camera_follow;
    public GameObject[] button_action;
    public PanelSleepScript panel_sleep;
    private PanelLockScript panelLockScript;
    private WoolGameScript woolGameScript;
    private PoopGameScript poopGameScript;
    private FoodGameScript foodGameScript;
    private GriffoirGameScript griffoirGameScript;
    private LaserGameScript laserGameScript;

    public UILabel nbrWoolLabel;
    public UILabel nbrLaserLabel;
    public UILabel nbrEatLabel;
    public UILabel nbrPoopLabel;

    public UILabel labelEmpty;
    public TweenScale tweenScaleEmpty;

    public bool up;
    public UILabel label_nbr_kitten;


    public GameObject button_settings;
    public TweenScale tweenScalePanelInApp;
	public TweenScale tweenScalePanelInAppGold;
	public TweenScale tweenPanelClose;
    public CountStarsScript count_stars;
	public GameObject all_progress;
	public GameObject all_games;
	public PanelManagerScript panelManager;
	public GameObject arrow_tuto;

    private TweenPosition tween;
    private KittenControllerScript kitten_script;
    private GameSettingsScript settings;
    private KittenControllerScript last_kitten;
    private bool loading;
    private FadingScript fadingScript;
    /// <summary>
    /// Every lookup here is by exact scene object name, so renaming any of these objects leaves the
    /// field null.
    /// </summary>
    void Awake()
    {
        settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
        foodGameScript = GameObject.Find("MiniGames").GetComponent<FoodGameScript>();
        poopGameScript = GameObject.Find("Poop_game").GetComponent<PoopGameScript>();
        griffoirGameScript = GameObject.Find("Griffoir_game").GetComponent<GriffoirGameScript>();
        laserGameScript = GameObject.Find("Laser_game").GetComponent<LaserGameScript>();
        woolGameScript = GameObject.Find("Wool_game").GetComponent<WoolGameScript>();
        panelLockScript = GameObject.Find("Panel_lock").GetComponent<PanelLockScript>();
        tween = GetComponent<TweenPosition>();
        fadingScript = GetComponent<FadingScript>();
        // Gravity is reset whenever this panel wakes, so scene changes that altered it come back
        // to the standard downward value.
        Physics.gravity = new Vector3(0f, -9.81f, 0f);
    }

    // Use this for initialization
    void Start ()
    {
        // The kitten count is shown against a fixed maximum of 2, matching the two kitten slots
        // used by define_kitten.
        label_nbr_kitten.text = settings.kitten_count + "/2";
    }
	
	// Update is called once per frame
	void Update ()
    {
#if UNITY_EDITOR
        if (Input.GetKeyDown(KeyCode.L))
        {
            PlayerPrefs.DeleteAll();
        }
#endif
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            tweenPanelClose.Toggle();
        }
    }

    /// <summary>
    /// Runs each time the panel is shown, so the counters and star count reflect purchases made
    /// while it was hidden.
    /// </summary>
    public void OnEnable()
	{
        count_stars.Refresh();
        nbrEatLabel.text = settings.nbr_food + "";
		nbrPoopLabel.text = settings.nbr_poop + "";
		// Reopening always starts on the progress view rather than the games list.
		if(all_games.activeInHierarchy)
		{
			all_progress.SetActive(true);
			all_games.SetActive(false);
		}
	}

	public void OnDisable()
	{
		if(arrow_tuto)
		{
			arrow_tuto.SetActive(false);
		}
	}




    public void toggle()
    {
        tween.Toggle();
    }

    public void toggle_panel()
    {
        tween.PlayReverse();
    }

    /// <summary>
    /// Picks the kitten to act on: the selected one first, else the first awake kitten, else the
    /// second. Returns false when both are asleep or going to sleep, and kitten_script keeps its
    /// old value.
    /// </summary>
    private bool define_kitten()
    {
		if (settings.kitten_selected)
        {
            kitten_script = settings.kitten_selected;
        }
		else
		{
			if (GameSettingsScript.first_kitten.curr_state != KittenControllerScript.state.sleep && GameSettingsScript.first_kitten.curr_state != KittenControllerScript.state.go_sleep)
            {
                kitten_script = GameSettingsScript.first_kitten;
            }
            else
            {
                if (GameSettingsScript.second_kitten.curr_state != KittenControllerScript.state.sleep && GameSettingsScript.second_kitten.curr_state != KittenControllerScript.state.go_sleep)
                {
                    kitten_script = GameSettingsScript.second_kitten;
                }
                else
                {
                    return false;
                }
            }
        }
        return true;
    }

    public void Cancel_game()
    {
        if (define_kitten())
        {
            kitten_script.cancel_game(0);
            reset();
        }
    }

    public void Cancel_game(int level_of_win)
    {
        Debug.Log("call: cancel_game - level_of_win: " + level_of_win);
        if (define_kitten())
        {
            kitten_script.cancel_game(level_of_win);
            reset();
        }
    }

    #region Food
    /// <summary>
    /// A food item is spent only when a kitten is available; with food left but both kittens asleep
    /// nothing happens and no notice is shown.
    /// </summary>
    public void ask_pet_eat()
    {
        if (settings.nbr_food > 0 && define_kitten())
        {
            settings.nbr_food -= 1;
            foodGameScript.Start_game();
            kitten_script.Action_eat_game();
            toggle_panel();
        }
        else if (settings.nbr_food <= 0)
        {
            labelEmpty.text = LanguageScript.get_string(27);
            panelManager.CloseAll();
            tweenScaleEmpty.PlayForward();
        }


    }

    public void Game_food_finish()
    {
        if (define_kitten())
        {
            kitten_script.action_eat();
            toggle_panel();
        }
    }
    #endregion
    #region Poop
    public void ask_pet_poop_game()
    {
        if (settings.nbr_poop > 0 && define_kitten())
        {
            settings.nbr_poop -= 1;
            poopGameScript.Pre_start();
            kitten_script.Action_poop_game();
            toggle_panel();
        }
        else if (settings.nbr_poop <= 0)
        {
            labelEmpty.text = LanguageScript.get_string(28);
            panelManager.CloseAll();
            tweenScaleEmpty.PlayForward();
        }
    }
    public void ask_pet_poop()
    {
        if (define_kitten())
        {
            kitten_script.action_poop();
            toggle_panel();
        }
    }
    #endregion

    #region Claw
    public void ask_pet_griffoir()
    {
        // Day counts start at 1, so this lock threshold of 0 is never reached and the scratch game
        // is always open.
        if (PlayerPrefs.GetInt("nbr_day", 1) < 0)
        {
            panelLockScript.define_item(3, PanelLockScript.items_lock.griffoir);
            return;
        }

        if (GameObject.FindWithTag("kitten") && define_kitten())
        {
            griffoirGameScript.Pre_start();
            kitten_script.Start_game_griffoir();
            toggle_panel();
        }

    }

    public void stop_scrape()
    {
        if (GameObject.FindWithTag("kitten") && define_kitten())
        {
            kitten_script.griffoir_game_over();
        }
    }

    public void ask_pet_scrape()
    {
        if (GameObject.FindWithTag("kitten") && define_kitten())
        {
            kitten_script.kitten_scrape_now();
        }

    }
    #endregion

    #region Sleep
    /// <summary>
    /// A panel resting at local y 0 is treated as already down, so it is only slid away when
    /// raised.
    /// </summary>
    public void kitten_sleep(KittenControllerScript kitten_controller)
    {
        if (this.transform.localPosition.y != 0)
        {
            toggle_panel();
        }
        // Remembered so the sleep panel can later show this kitten's remaining sleep time.
        last_kitten = kitten_controller;
        button_action[0].SetActive(false);
    }

    public void show_sleep_button()
    {
        button_action[0].SetActive(false);
        button_action[1].SetActive(true);
    }

    public void reset()
    {
        Debug.Log("RESET PANEL");
        button_action[0].SetActive(true);
        button_action[1].SetActive(false);
		all_games.SetActive(false);
    }

	/// <summary>
	/// Requires kitten_sleep to have run first; before that last_kitten is null.
	/// </summary>
	public void kitten_panel_sleep()
	{
        panel_sleep.toggle(last_kitten, last_kitten.time_to_sleep());
	}

	public void Show_games()
	{
        nbrWoolLabel.text = settings.nbr_wool + "";
        nbrLaserLabel.text = settings.nbr_laser + "";
        all_progress.SetActive(false);
		all_games.SetActive(true);
	}

	public void Hide_games()
	{
		all_progress.SetActive(true);
		all_games.SetActive(false);
	}

	#endregion
	#region Mirror

	public void ask_pet_mirror()
	{
        // The mirror stays locked until the saved day count reaches 10.
        if (PlayerPrefs.GetInt("nbr_day", 1) < 10)
        {
            panelLockScript.define_item(10, PanelLockScript.items_lock.mirroir);
            return;
        }
                 
        // Only proceeds when at least one kitten is tagged in the scene.
        if (GameObject.FindWithTag("kitten") && define_kitten())
		{
			TaskScript.valid_task(TaskScript.list_task.play_mirror);
			kitten_script.action_mirror();
			toggle_panel();
		}
	}
	#endregion

	#region Sleep
	public void ask_pet_sleep()
	{
		if (GameObject.FindWithTag("kitten") && define_kitten())
		{
			kitten_script.action_sleep();
			toggle_panel();
		}
	}

	#endregion

    #region Laser
    public void launch_laser_game()
    {
        // As with the scratch game, a threshold of 0 never locks the laser for saved days of 1 or
        // more.
        if (PlayerPrefs.GetInt("nbr_day", 1) < 0)
        {
            panelLockScript.define_item(2, PanelLockScript.items_lock.laser);
            return;
        }

        if (settings.nbr_laser > 0 && define_kitten())
        {
            settings.nbr_laser -= 1;
            laserGameScript.Start_game();
            laser.define_kitten(kitten_script);
            // Camera following is switched off so the view stays put while the player steers the
            // laser.
            camera_follow.follow = false;
            laser.gameObject.SetActive(true);
            toggle_panel();
        }
        else if (settings.nbr_laser <= 0)
        {
            labelEmpty.text = LanguageScript.get_string(29);
            panelManager.CloseAll();
            tweenScaleEmpty.PlayForward();
        }
    }
    #endregion
    #region Wool
    public void launch_wool_game()
    {
        if (settings.nbr_wool > 0 && define_kitten())
        {
            settings.nbr_wool -= 1;
            camera_follow.follow = false;
            woolGameScript.Start_game(kitten_script);
            toggle_panel();
        }
        else if(settings.nbr_wool <= 0)
        {
            labelEmpty.text = LanguageScript.get_string(30);
            panelManager.CloseAll();
            tweenScaleEmpty.PlayForward();
        }
    }
    #endregion

    #region Slot machine
    /// <summary>
    /// The loading flag blocks repeated taps from starting a second fade and scene load; it is
    /// never cleared, as the scene is replaced.
    /// </summary>
    public void launch_slot_machine()
    {
        if (!loading)
        {
            loading = true;
            StartCoroutine(launch_slot_machine_cour());
        }
    }

    IEnumerator launch_slot_machine_cour()
    {
        // BeginFade returns the fade length, and the scene loads only after that wait so the
        // screen is fully dark.
        float fadeTime = fadingScript.BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        Application.LoadLevel("slot_machine_level_new");
    }
    #endregion
		
	public void launch_whool_game()
	{
		if (!loading)
		{
			loading = true;
			StartCoroutine(launch_whool_game_cour());
		}
	}

	IEnumerator launch_whool_game_cour()
	{
		float fadeTime = fadingScript.BeginFade(1);
		yield return new WaitForSeconds(fadeTime);
		Application.LoadLevel("woll");
	}
	#region Shop
	public void launch_shop_new()
	{
		if (!loading)
		{
			loading = true;
			TaskScript.valid_task(TaskScript.list_task.visit_outfit);
			StartCoroutine(launch_shop_cour_new());
		}
	}

	IEnumerator launch_shop_cour_new()
	{
		float fadeTime = fadingScript.BeginFade(1);
		yield return new WaitForSeconds(fadeTime);
		Application.LoadLevel("shop_new");
	}

	public void launch_shop()
    {
        if (!loading)
        {
			loading = true;
			TaskScript.valid_task(TaskScript.list_task.visit_outfit);
            StartCoroutine(launch_shop_cour());
        }
    }


    IEnumerator launch_shop_cour()
    {
        float fadeTime = fadingScript.BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        Application.LoadLevel("shop");
    }

    public void launch_shop_items()
    {
        if (!loading)
        {
            loading = true;
            StartCoroutine(launch_shop_items_cour());
        }
    }

    IEnumerator launch_shop_items_cour()
    {
        float fadeTime = fadingScript.BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        Application.LoadLevel("shop_items");
    }
    #endregion

    #region bathroom
    public void launch_bathroom()
    {
        if (!loading)
        {
            loading = true;
            StartCoroutine(launch_bathroom_cour());
        }

    }

    IEnumerator launch_bathroom_cour()
    {
        float fadeTime = fadingScript.BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        Application.LoadLevel("bathroom");
    }

    #endregion
    public void close_empty_panel()
    {
        tweenScaleEmpty.PlayReverse();
    }

    public void launch_shop_kitten()
    {
        if (!loading)
        {
            StartCoroutine(go_kitten_shop_cour());
        }
    }

    /// <summary>
    /// Unlike the other launchers, the flag is set inside the coroutine; StartCoroutine runs up to
    /// the first yield at once, so the guard still holds.
    /// </summary>
    IEnumerator go_kitten_shop_cour()
    {
        loading = true;
        float fadeTime = fadingScript.BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        TaskScript.valid_task(TaskScript.list_task.visit_pet_store);
        Application.LoadLevel("shop_kitten");
    }

    public void change_state_button_settings()
    {
    }

	/// <summary>
	/// Reading the scale before CloseAll tells whether this panel was open; an open panel is only
	/// closed, a closed one is closed with the rest then opened.
	/// </summary>
	public void in_app_panel_toggle()
	{
		bool close = false;

		if(tweenScalePanelInApp.transform.localScale.x > 0)
		{
			close = true;
		}

		panelManager.CloseAll();

		if(!close)
		{
			tweenScalePanelInApp.Toggle();
		}
	}

	public void in_app_panel_gold_toggle()
	{
		bool close = false;

		if(tweenScalePanelInAppGold.transform.localScale.x > 0)
		{
			close = true;
		}

		panelManager.CloseAll();

		if(!close)
		{
			tweenScalePanelInAppGold.Toggle();
		}
	}
}
