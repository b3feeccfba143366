/*
 * Keeps 33 persisted goals, one per list_hf value, each with a done flag and a claimed flag stored
 * in PlayerPrefs. Awake loads both flags, builds one row per goal and sets each row's state
 * through refresh_panel, which also counts the unclaimed goals for a red badge. The static
 * valid_hf marks a goal done from anywhere and shows its claim button. take_money pays the goal's
 * emerald reward and marks it claimed. The arrays and badge are static, so they are shared by
 * every caller across scenes.
 */
using UnityEngine;

public class HFScript : MonoBehaviour {

	/// <summary>
	/// The ordinal of each value is the array index, so the 33 values must line up with the arrays
	/// of 33.
	/// </summary>
	public enum list_hf{
		
		one_star_food,
		petting,
		one_star_wool,
		shower,
		poop,
		one_star_laser,
		one_star_mirror,
		happy,
		one_star_poop,
		one_star_griffoir,
		day,
		go_shower,
		use_all_soap,
		buy_balls,
		buy_laser,
		buy_food,
		buy_litiere,
		buy_stuff,
		play_dream,
		score_run,
		score_jump,
		food,
		take_pictures,
		no_laser,
		stars_wool,
		stars_laser,
		stars_poop,
		stars_food,
		stars_griffoir,
		look_finger,
		play_casino,
		share_facebook,
		new_cat
	
	}

	public TweenScale tween_panel;

	public GameObject prefab_oneHF;

	/// <summary>
	/// One row per goal, static so valid_hf can update rows without an instance.
	/// </summary>
	private static OneHFScript[] all_oneHF;

	public Transform parent_oneHF;

	private GameSettingsScript settings;

	/// <summary>
	/// Marks that the first instance exists; that one is kept across scene loads.
	/// </summary>
	private static bool exist=false;
	/// <summary>
	/// Done flags, persisted under "hf_info" plus the index.
	/// </summary>
	private static bool[] hf_bool;

    /// <summary>
    /// Claimed flags, persisted under "hf_took" plus the index.
    /// </summary>
    private static bool[] hf_took;

    /// <summary>
    /// Emerald reward per goal. It needs at least 33 entries, because Awake reads one for every
    /// row.
    /// </summary>
    public int[] reference_gift;

    /// <summary>
    /// Number of done but unclaimed goals, shown on the badge.
    /// </summary>
    private static int notif_count=0;

    private static UILabel notif_label;
    private static GameObject notif_go;

	void Awake(){
		if(!exist)
		{
			exist=true;
			DontDestroyOnLoad(gameObject);
		}
		else
			DestroyImmediate(gameObject);

        settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
        
        // Needs an object named "notif_red" with a UILabel child; without it this throws.
        notif_go = GameObject.Find("notif_red");
        notif_label = notif_go.GetComponentInChildren<UILabel>();
        // Zeroed before refresh_panel recounts, so a second Awake does not add to an old count.
        notif_count=0;

        //lecture pref de hf_bool
        hf_bool=new bool[33];
        for (int i = 0; i < hf_bool.Length; i++)
        {
            // Any stored value other than 1, including a missing key, reads as not done.
            if (PlayerPrefs.GetInt("hf_info" + i, 0) == 1)
                hf_bool[i] = true;
            else
                hf_bool[i] = false;
        }

        //lecture pref de hf_took
        hf_took = new bool[33];
        for (int i = 0; i < hf_took.Length; i++)
        {
            if (PlayerPrefs.GetInt("hf_took" + i, 0) == 1)
                hf_took[i] = true;
            else
                hf_took[i] = false;
        }

        all_oneHF=new OneHFScript[33];

        for (int i = 0; i < all_oneHF.Length; i++)
        {
            GameObject go = (GameObject)Instantiate(prefab_oneHF);
            go.transform.parent = parent_oneHF;
            go.transform.localScale = new Vector3(1f, 1f, 1f);
            all_oneHF[i] = go.GetComponent<OneHFScript>();
            all_oneHF[i].define_description(LanguageScript.get_string(i + 33));
            all_oneHF[i].define_reward("" + reference_gift[i]);
            // Rows are stacked 80 units apart from y 70: row 0 at 70, row 1 at -10, row 32 at
            // -2490.
            all_oneHF[i].transform.localPosition = new Vector3(0,70-80*i, 0);
            all_oneHF[i].reference=i;
            all_oneHF[i].hfScript=this;
        }
        // Here rather than in Start: the duplicate of a return to the room gets no Start.
        refresh_panel();

	}

    void tmp_erase()
    {
        hf_took = new bool[33];
        for (int i = 0; i < hf_took.Length; i++)
        {
            
            PlayerPrefs.SetInt("hf_took" + i, 0);
            PlayerPrefs.SetInt("hf_info" + i, 0);
        }
    }

	private static int items_to_pos(list_hf hf){
		return (int)hf;
	}


	/// <summary>
	/// Does nothing for a goal already done. The first time, it persists the flag, raises the badge
	/// count and switches the row to its claim button.
	/// </summary>
	public static void valid_hf(list_hf hf){
		int pos = items_to_pos(hf);
		if (hf_bool[pos])
			return;
		hf_bool[pos] = true;
		PlayerPrefs.SetInt("hf_info" + pos, 1);
		notif_count++;
		// As in TaskScript, the badge and the rows are tested: they may be gone with the room.
		if (notif_go) {
			notif_go.SetActive(true);
			notif_label.text = notif_count + "";
		}
		if (all_oneHF[pos])
			all_oneHF[pos].change_state(OneHFScript.state.button_money);
	}

	void Start () {
		
	}

    /// <summary>
    /// Takes the row index, persists the claim, credits that goal's reward to settings.emerald and
    /// lowers the badge count. The badge hides at 0.
    /// </summary>
    public void take_money(int reference)
    {
        PlayerPrefs.SetInt("hf_took"+reference, 1);
        hf_took[reference] = true;
        settings.emerald += reference_gift[reference];
        notif_count--;
        if (notif_count < 0)
            Debug.Log("WARNING");
        notif_label.text=notif_count+"";
        if (notif_count == 0)
        {
            notif_go.SetActive(false);
                
        }


        all_oneHF[reference].change_state(OneHFScript.state.valid);
    }


    /// <summary>
    /// Done and claimed shows valid; done but unclaimed shows the claim button and counts toward
    /// the badge; every other case shows unvalid.
    /// </summary>
    private void refresh_panel()
    {
        for (int i = 0; i < hf_bool.Length; i++)
        {
            if (hf_took[i] && hf_bool[i])
                all_oneHF[i].change_state(OneHFScript.state.valid);
            else if (hf_bool[i] && !hf_took[i])
            {
                notif_count++;
                all_oneHF[i].change_state(OneHFScript.state.button_money);
            }
            else
                all_oneHF[i].change_state(OneHFScript.state.unvalid);
            
        }

        if (notif_count == 0)
        {
            notif_go.SetActive(false);

        }
        notif_label.text = notif_count + "";
    }

	public void open_panel(){
		tween_panel.PlayForward();
	}
	
	public void close_panel(){
		tween_panel.PlayReverse();
	}


	void Update () {
	    
	}
}
