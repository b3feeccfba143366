/*
 * Runs the first-launch kitten choice, then a numbered tutorial whose current step is kept in the
 * "tutorial" PlayerPrefs key. Awake picks one of three paths: show the choice screen, resume the
 * tutorial, or shut the component off once step 15 is reached. A click raycast picks a candidate,
 * and valid_kitten confirms it and starts next_step, which shows the bubble, arrow and icon for
 * the stored step after a delay. UI handlers call valid_step with the step they complete, and only
 * a match with the stored value advances it, so calls made out of order are ignored.
 */
using UnityEngine;
using System.Collections;

public class TutorialScript : MonoBehaviour
{
    /// <summary>
    /// Candidate kittens shown on the choice screen; indices 0 to 2 match kitten_selected and
    /// head_kitten.
    /// </summary>
    public GameObject[] all_kitten;
    /// <summary>
    /// Camera targets, in the same order as all_kitten.
    /// </summary>
    public GameObject[] head_kitten;
    public CameraFollowScript cameraFollowScript;

    public UILabel text;
    /// <summary>
    /// Shown once a candidate is clicked, and hidden again by desactive_button_select.
    /// </summary>
    public GameObject[] buttonSelect;

    public GameObject select_kitten_panel;
    /// <summary>
    /// Panels hidden during the kitten choice and shown again once it is confirmed.
    /// </summary>
    public GameObject[] othersPanel;

    public GenerateKittenScript generateKitten;

    public GameObject myBubble;
    public UILabel label_bubble;
    public TweenScale tweenScaleBubble;
    public TweenPosition tweenPositionBubble;

	public TweenPosition tweenCompleted;

    public UISprite spriteInfo;

    public UIButton tweenPanelBot;

	public GameObject medal_name;
	public UILabel nameKitten;

	public GameObject unlock_laser;

    public GameObject button_learn;
	public GameObject hf_button;

    public GameObject button_yellow;

    public Transform arrow_tuto;
    /// <summary>
    /// Arrow anchor points, picked by index for each step; the code reads indices up to 11, so at
    /// least twelve entries are needed.
    /// </summary>
    public GameObject[] all_pos_arrow;

    public Color color_icon;

	public GameObject rewardedEmerald;

    /// <summary>
    /// Index of the clicked candidate, 0 to 2; it stays 0 until a candidate with a matching name is
    /// hit.
    /// </summary>
    private int kitten_selected;

	public GameSettingsScript settings;

	private Transform last_transform;

    /// <summary>
    /// True once a kitten is chosen, which stops Update from raycasting on clicks.
    /// </summary>
    private bool kitten_select;

    /// <summary>
    /// Stays null when no "UI Root" object exists, yet button_ok, toggle_current and tween_bubble
    /// call it without a check.
    /// </summary>
    private PanelManagerScript panelManager;

    private void Awake()
    {
		if( GameObject.Find("UI Root") )
			panelManager = GameObject.Find ("UI Root").GetComponent<PanelManagerScript> ();

		settings = GameObject.Find ("_GameSettings").GetComponent<GameSettingsScript> ();

        // A zero "select_kitten" value means no kitten has been confirmed yet, so every candidate
        // is shown and the other panels stay hidden until valid_kitten runs.
        if (PlayerPrefs.GetInt("select_kitten", 0) == 0) 
        {
            foreach (GameObject kitten in all_kitten)
                kitten.SetActive(true);

            foreach (GameObject go in othersPanel)
                NGUITools.SetActive(go, false);

            NGUITools.SetActive(select_kitten_panel, true);

        }
        else
        {
            kitten_select = true; //on coupe raycast
            NGUITools.SetActive(select_kitten_panel, false);
        }

        // Only shown again when the tutorial ends.
        NGUITools.SetActive(hf_button, false);

        //Tuto
        if (PlayerPrefs.GetInt("tutorial", 0) != 15 && PlayerPrefs.GetInt("select_kitten", 0) == 1)
        {
            // The tutorial resumes here only after a kitten was confirmed; for a new player,
            // valid_kitten starts it instead.
            StartCoroutine(next_step(1));
        }
        else if( PlayerPrefs.GetInt("tutorial", 0) == 15 )
        {
            // At step 15 the tutorial is over, so its bubble is destroyed, the end-state buttons
            // are set and the whole object is deactivated.
            NGUITools.DestroyImmediate(myBubble);
            NGUITools.SetActive(button_learn, false);
            NGUITools.SetActive(hf_button, true);
            gameObject.SetActive(false);
            enabled = false;
        }
    }

    private void Start()
    {
    }

    /// <summary>
    /// The bubble counts as open when its x scale is above zero, and this is measured before
    /// CloseAll runs. The toggle and the delayed hide happen only when that scale was zero or less.
    /// </summary>
    public void button_ok()
    {
        bool open_panel = false;

        if (tweenScaleBubble.transform.localScale.x > 0)
            open_panel = true;

        panelManager.CloseAll();

        if (!open_panel)
        {
            tweenPositionBubble.Toggle();
            tweenScaleBubble.Toggle();
            // Deactivates the bubble half a second after the toggled tweens start.
            Invoke("hide_bubble", 0.5f);
        }
    }

    private void hide_bubble()
    {
		NGUITools.SetActive(myBubble, false);
    }

	private void Update()
	{
        // GetButton is true on every frame the button is held, so selection raycasts repeat while
        // it stays down.
        if (!kitten_select && Input.GetButton("Fire1"))
            select_kitten();
	}

    private void select_kitten()
    {
        RaycastHit hit;
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        // Clicks on the interface are skipped, so they do not select a kitten behind it.
        if (!CameraInterfaceScript.raycast_touch_interface())
        {
            // The ray is limited to 200 units and to layer 18 only.
            if (Physics.Raycast(ray, out hit, 200, 1 << 18))
            {  //kitten layer

                if (hit.transform.name == "kitten_tuto_001")
                {
                    cameraFollowScript.target = head_kitten[0].transform;
                }
                else if (hit.transform.name == "kitten_tuto_002")
                {
                    cameraFollowScript.target = head_kitten[1].transform;
                }
                else if (hit.transform.name == "kitten_tuto_003")
                {
                    cameraFollowScript.target = head_kitten[2].transform;
                }

                // A hit on that layer with any other name still turns following on and shows the
                // buttons, keeping the previous target and index.
                cameraFollowScript.follow = true;

                active_button_select();

                if (hit.transform.name == "kitten_tuto_001")
                    kitten_selected = 0;
                else if (hit.transform.name == "kitten_tuto_002")
                    kitten_selected = 1;
                else if (hit.transform.name == "kitten_tuto_003")
                    kitten_selected = 2;
            }
        }
    }

    private void active_button_select()
    {
        foreach (GameObject button in buttonSelect)
            button.SetActive(true);

        text.text = LanguageScript.get_string(20);
    }

    /// <summary>
    /// Reverses active_button_select: the camera stops following and the prompt text changes.
    /// </summary>
    public void desactive_button_select()
    {
        cameraFollowScript.follow = false;

        foreach (GameObject button in buttonSelect)
            button.SetActive(false);

        text.text = LanguageScript.get_string(21);
    }

    /// <summary>
    /// The selection flag and pref are set first; then the cat is registered and spawned at the
    /// chosen candidate's pose, and only after that are the candidates hidden. next_step then reads
    /// the stored step, which is 0 for a new player, and shows it after one second.
    /// </summary>
    public void valid_kitten()
    {
        kitten_select = true;

        PlayerPrefs.SetInt("select_kitten", 1);

        NGUITools.SetActive(select_kitten_panel, false);
        settings.add_cat(kitten_selected);
        generateKitten.generate_first_kitten(all_kitten[kitten_selected].transform.position, all_kitten[kitten_selected].transform.rotation, kitten_selected);

        foreach (GameObject kitten in all_kitten)
            kitten.SetActive(false);

        foreach (GameObject go in othersPanel)
            NGUITools.SetActive(go, true);

        StartCoroutine(next_step(1f));

        settings.RefreshMoney();
    }

    public void toggle_current()
    {
        bool open_panel = false;

        if (tweenScaleBubble.transform.localScale.x > 0)
            open_panel = true;


        panelManager.CloseAll();

        if (!open_panel)
        {
            NGUITools.SetActive(myBubble, true);
            tweenScaleBubble.PlayForward();
            tweenPositionBubble.PlayForward();
        }
    }

    /// <summary>
    /// Reads the stored step when started and shows that step's content after waiting time seconds.
    /// Steps 8, 9 and 13 call valid_step on their own step right after showing, so they advance
    /// with no player input; for example, at 13 the stored value becomes 14 and the naming step
    /// follows 6 s later.
    /// </summary>
    private IEnumerator next_step(float time)
    {
        int step = PlayerPrefs.GetInt("tutorial", 0);

        // Steps 2 and 7 are not shown as such: starting at either one stores and shows the
        // following step, 3 or 8.
        if (step == 2)
        {
            PlayerPrefs.SetInt("tutorial", 3);
            step = 3;
        }

        if (step == 7)
        {
            PlayerPrefs.SetInt("tutorial", 8);
            step = 8;
        }

        // Step 0 sets its text before the wait, but the bubble only appears after it.
        if (step == 0)
        {
            label_bubble.text = LanguageScript.get_string(1);
            yield return new WaitForSeconds(time);

            NGUITools.SetActive(myBubble, true);

            tween_bubble();
        }

        else if (step == 1)
        {
            yield return new WaitForSeconds(time);
        
            label_bubble.text = LanguageScript.get_string(2);
            NGUITools.SetActive(myBubble, true);

            tween_bubble();
        }
        else if (step == 3)
        {
            yield return new WaitForSeconds(time);

            // Each of steps 3 to 6 places the arrow on its own anchor and tints the icon with
            // color_icon.
            arrow_tuto.gameObject.SetActive(true);
            arrow_tuto.transform.position = all_pos_arrow[0].transform.position;
            arrow_tuto.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -90));

            label_bubble.text = LanguageScript.get_string(4);
            spriteInfo.spriteName = "icon_hunger";
            spriteInfo.color = color_icon;

            NGUITools.SetActive(button_yellow, false);

            NGUITools.SetActive(myBubble, true);

            tween_bubble();

        }
        else if (step == 4)
        {
            yield return new WaitForSeconds(time);

            arrow_tuto.gameObject.SetActive(true);
            arrow_tuto.transform.position = all_pos_arrow[1].transform.position;
            arrow_tuto.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -90));

            label_bubble.text = LanguageScript.get_string(5);
            spriteInfo.spriteName = "new_toilet";
            spriteInfo.color = color_icon;

            NGUITools.SetActive(myBubble, true);

            tween_bubble();
        }
        else if (step == 5)
        {
            yield return new WaitForSeconds(time);

            arrow_tuto.gameObject.SetActive(true);
            arrow_tuto.transform.position = all_pos_arrow[3].transform.position;
            arrow_tuto.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -90));

            label_bubble.text = LanguageScript.get_string(6);
            spriteInfo.spriteName = "icon_mood";
            spriteInfo.color = color_icon;


            NGUITools.SetActive(myBubble, true);

            tween_bubble();
        }
        else if (step == 6)
        {
            yield return new WaitForSeconds(time);

            arrow_tuto.gameObject.SetActive(true);
            arrow_tuto.transform.position = all_pos_arrow[2].transform.position;
            arrow_tuto.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -90));

            label_bubble.text = LanguageScript.get_string(7);
            spriteInfo.spriteName = "icon_shower";
            spriteInfo.color = color_icon;


            NGUITools.SetActive(myBubble, true);

            // This step plays the tweens directly instead of calling tween_bubble, so other panels
            // are not closed first.
            tweenScaleBubble.PlayForward();
            tweenPositionBubble.PlayForward();
        }
        else if (step == 7)
        {
            yield return new WaitForSeconds(time);

            tweenPanelBot.enabled = false;

            label_bubble.text = LanguageScript.get_string(8); ;
            spriteInfo.spriteName = "button_camera";
            spriteInfo.color = Color.white;


            NGUITools.SetActive(myBubble, true);

            tween_bubble();
        }
        else if (step == 8)
        {
            // Disabled before the wait here, while steps 9 to 14 enable it again.
            tweenPanelBot.enabled = false;

            yield return new WaitForSeconds(time);
            GameSettingsScript.first_kitten.action_sleep();
            label_bubble.text = LanguageScript.get_string(9);
            spriteInfo.spriteName = "icon_go_sleep";

            NGUITools.SetActive(myBubble, true);

            tween_bubble();

            // The stored value is 8 at this point, so this moves straight to 9 and schedules it 3
            // s later.
            valid_step(8);
        }
        else if (step == 9)
        {
            tweenPanelBot.enabled = true;

            yield return new WaitForSeconds(time);
            label_bubble.text = LanguageScript.get_string(10);
            spriteInfo.spriteName = "zoom_icon";

            NGUITools.SetActive(myBubble, true);

            tween_bubble();

            // In the same way, this moves to 10 after 3 s.
            valid_step(9);
        }
        else if (step == 10)
        {

            // For steps 10 to 12 the arrow moves before the wait, so it appears ahead of the text.
            arrow_tuto.gameObject.SetActive(true);
            arrow_tuto.transform.position = all_pos_arrow[10].transform.position;
            arrow_tuto.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -90));

            tweenPanelBot.enabled = true;

            yield return new WaitForSeconds(time);
            label_bubble.text = LanguageScript.get_string(11);
            spriteInfo.spriteName = "cat_run";


            NGUITools.SetActive(myBubble, true);

            tween_bubble();
        }
        else if (step == 11)
        {

            arrow_tuto.gameObject.SetActive(true);
            arrow_tuto.transform.position = all_pos_arrow[5].transform.position;
            arrow_tuto.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));

            tweenPanelBot.enabled = true;

            yield return new WaitForSeconds(time);
            label_bubble.text = LanguageScript.get_string(12);
            spriteInfo.spriteName = "potion_exp";


            NGUITools.SetActive(myBubble, true);

            tween_bubble();
        }
        else if (step == 12)
        {

            arrow_tuto.gameObject.SetActive(true);
            arrow_tuto.transform.position = all_pos_arrow[9].transform.position;
            arrow_tuto.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -180));

            tweenPanelBot.enabled = true;

            yield return new WaitForSeconds(time);
            label_bubble.text = LanguageScript.get_string(13);
            spriteInfo.spriteName = "button_shop_new";


            NGUITools.SetActive(myBubble, true);

            tween_bubble();
        }
        else if (step == 13)
        {
            tweenPanelBot.enabled = true;

            yield return new WaitForSeconds(time);
            label_bubble.text = LanguageScript.get_string(14);
            spriteInfo.spriteName = "icon_mood";

            NGUITools.SetActive(myBubble, true);

            tween_bubble();
            valid_step(13);
        }
		else if (step == 14) {
			tweenPanelBot.enabled = true;

			yield return new WaitForSeconds(time);
			label_bubble.text = LanguageScript.get_string(15);

            // Shows the naming widget; name_kitten validates this step.
            NGUITools.SetActive(medal_name, true);

			spriteInfo.spriteName = "icon_mood";

			NGUITools.SetActive(myBubble, true);

			tween_bubble();
		}
        else if (step == 15)
        {
            yield return new WaitForSeconds(time);

			// Step 15 ends the tutorial through close_new_item.
			close_new_item();
        }
    }

    /// <summary>
    /// Points the arrow at anchor 4, but only while the stored step is below 6.
    /// </summary>
    public void Change_arrow_wool()
    {
        int step = PlayerPrefs.GetInt("tutorial", 0);

        if (step < 6)
        {
            arrow_tuto.gameObject.SetActive(true);
            arrow_tuto.transform.position = all_pos_arrow[4].transform.position;
            arrow_tuto.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -90));
        }
    }

    /// <summary>
    /// At step 10, successive calls alternate the arrow: away from anchor 10 it returns there, and
    /// at anchor 10 it moves on to anchor 6.
    /// </summary>
    public void Change_arrow_sleep()
    {
        int step = PlayerPrefs.GetInt("tutorial", 0);

        if (step == 10)
        {
            if (arrow_tuto.transform.position != all_pos_arrow[10].transform.position )
            {
                arrow_tuto.gameObject.SetActive(true);
                arrow_tuto.transform.position = all_pos_arrow[10].transform.position;
                arrow_tuto.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -90));
            }
            else
            {
                arrow_tuto.gameObject.SetActive(true);
                arrow_tuto.transform.position = all_pos_arrow[6].transform.position;
                arrow_tuto.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -90));
            }
        }
    }

    /// <summary>
    /// At step 11, a visible arrow away from anchor 5 goes back to 5; when it is at 5 or hidden, it
    /// goes to anchor 7.
    /// </summary>
    public void change_arrow_potion()
    {
        int step = PlayerPrefs.GetInt("tutorial", 0);

        if (step == 11)
        {
            if (arrow_tuto.transform.position != all_pos_arrow[5].transform.position && arrow_tuto.gameObject.activeInHierarchy)
            {
                arrow_tuto.gameObject.SetActive(true);
                arrow_tuto.transform.position = all_pos_arrow[5].transform.position;
                arrow_tuto.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
            }
            else
            {
                arrow_tuto.gameObject.SetActive(true);
                arrow_tuto.transform.position = all_pos_arrow[7].transform.position;
                arrow_tuto.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -90));
            }
        }
    }

    /// <summary>
    /// Same pattern as change_arrow_potion for step 12, using anchors 9 and 11.
    /// </summary>
    public void change_arrow_shop()
    {
        int step = PlayerPrefs.GetInt("tutorial", 0);

        if (step == 12)
        {
            if (arrow_tuto.transform.position != all_pos_arrow[9].transform.position && arrow_tuto.gameObject.activeInHierarchy)
            {
                arrow_tuto.gameObject.SetActive(true);
                arrow_tuto.transform.position = all_pos_arrow[9].transform.position;
                arrow_tuto.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -180));
            }
            else
            {
                arrow_tuto.gameObject.SetActive(true);
                arrow_tuto.transform.position = all_pos_arrow[11].transform.position;
                arrow_tuto.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
            }
        }
    }

    public void Hide_arrow()
    {
        arrow_tuto.gameObject.SetActive(false);
    }

    public void button_bot_game()
    {
    }

    /// <summary>
    /// Closes every panel before the bubble tweens open.
    /// </summary>
    private void tween_bubble()
    {
        panelManager.CloseAll();
    
        tweenScaleBubble.PlayForward();
        tweenPositionBubble.PlayForward();
    }

    /// <summary>
    /// Ends the tutorial: the bubble is destroyed, the unlock element and learn button are hidden,
    /// the other button is shown, and this component is disabled so Update stops.
    /// </summary>
    public void close_new_item()
    {
        NGUITools.DestroyImmediate(myBubble);
        NGUITools.SetActive(unlock_laser, false);
        NGUITools.SetActive(button_learn, false);
        NGUITools.SetActive(hf_button, true);

        enabled = false;
    }

	public void name_kitten(){
		NGUITools.SetActive (medal_name, false);
		// Stores the label text as the first kitten's name, then advances from step 14 to 15.
		settings.nameFirstKitten = nameKitten.text;
        valid_step(14);
	}

    public void shop()
    {
        valid_step(12);
    }

    /// <summary>
    /// At step 9 one call validates both 9 and 10, raising the stored step by two and starting two
    /// next_step coroutines; at step 10 only the second call matches.
    /// </summary>
    public void play_dream()
    {
        int step = PlayerPrefs.GetInt("tutorial", 0);

        if( step == 9 )
        {
            valid_step(9);
        }

        valid_step(10);
    }

    public void take_picture()
    {
        valid_step(7);
    }

    public void watch_kitten()
    {
        valid_step(6);
    }

    public void show_needs()
    {
        valid_step(2);
    }

    /// <summary>
    /// Advances only when the stored value equals step, so repeated or early calls do nothing. The
    /// delay before the next step comes from the table below and defaults to 1 s; for example,
    /// valid_step(3) with 3 stored waits 7 s and then shows step 4.
    /// </summary>
    public void valid_step(int step)
    {
        int value = PlayerPrefs.GetInt("tutorial", 0);

        if (value == step)
        {
            float time = 1.0f;
            Debug.Log("VALID STEP " + step);

            if (value == 1)
            {
                time = 5;
            }
            else if (value == 2)
            {
                time = 5;
            }
            else if (value == 4)
            {
                time = 3.0f;
            }
            else if (value == 3)
            {
                time = 7.0f;
            }
            else if (value == 5)
            {
                time = 6.0f;
            }
            else if (value == 7)
            {
                time = 7.0f;
            }
            else if (value == 8)
            {
                time = 3.0f;
            }
            else if (value == 9)
            {
                time = 3.0f;
            }
            else if( value == 11 )
            {
                time = 5.0f;
            }
            else if( value == 13 )
            {
                time = 6.0f;
            }

            // The completed banner plays on every successful validation.
            StartCoroutine(play_completed_animation());
            value++;

            // Saved before next_step starts, because the coroutine reads the pref right away.
            PlayerPrefs.SetInt("tutorial", value);

            StartCoroutine(next_step(time));
        }
    }

    /// <summary>
    /// Plays the completed tween forward and reverses it two seconds later.
    /// </summary>
    IEnumerator play_completed_animation()
    {
        tweenCompleted.PlayForward();
        yield return new WaitForSeconds(2);
        tweenCompleted.PlayReverse();
    }
}
