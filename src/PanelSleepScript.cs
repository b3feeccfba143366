/*
 * Runs the sleeping-kitten panel. It counts the remaining sleep time down once per second, marks
 * dreams with pending notifications, and launches the run or snow-jump dream scene for the kitten
 * passed to toggle. A dream that was already played opens PanelShowPriceScript in replay state and
 * records which dream in last_game_ask. Paying there calls replay_game, and a paid wake-up calls
 * pay_wake_up; both act on the stored lastKitten. loadGame is public so the price panel can ignore
 * taps while a fade runs.
 */
using UnityEngine;
using System.Collections;

public class PanelSleepScript : MonoBehaviour
{
	public UILabel labelTime;
	public PanelShowPriceScript panelShowPrice;

	public FadingScript fadingScript;
	public bool loadGame;

	public TweenScale TweenScalePanelWakeUpFacebook;
	public UILabel labelFacebook;
	public GameObject[] notifDream;

	private TweenScale tweenScale;
	private KittenControllerScript lastKitten;
	private GameSettingsScript settings;
	private int TimeSec;
	private int last_game_ask;

	private PanelManagerScript panelManager;

	void Awake()
	{
		tweenScale = GetComponent<TweenScale>();
		settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
		if(GameObject.Find("UI Root"))
			panelManager = GameObject.Find("UI Root").GetComponent<PanelManagerScript>();
	}

	void OnDisable ()
	{
		StopCoroutine("remove_one_sec");
	}

	public void toggle(KittenControllerScript kittenController, int TimeToWait)
	{
		// Stopping every coroutine first leaves only one countdown running when the panel is
		// reopened.
		StopAllCoroutines();

		bool tAffiche = false;
		if(transform.localScale.x > 0)
			tAffiche = true;
		

		panelManager.CloseAll();
		


		if(!tAffiche)
		{
			tweenScale.Toggle();
		}



			
		lastKitten = kittenController;
		TimeSec = TimeToWait;
		format_time();
		// dream_jump drives notifDream[1] and dream_run drives notifDream[0]; a stored 0 hides the
		// marker.
		if(PlayerPrefs.GetInt("dream_jump", 0) == 0)
			notifDream[1].SetActive(false);
		else
			notifDream[1].SetActive(true);

		if(PlayerPrefs.GetInt("dream_run", 0) == 0)
			notifDream[0].SetActive(false);
		else
			notifDream[0].SetActive(true);

		StartCoroutine("remove_one_sec");

	}

	public void toggle_same_kitte()
	{
		StopAllCoroutines();

		tweenScale.Toggle();

		format_time();

		StartCoroutine("remove_one_sec");
	}

	IEnumerator remove_one_sec()
	{
		yield return new WaitForSeconds(1f);
		// The countdown restarts itself every second and stops at 0 instead of going negative.
		// OnDisable and StopAllCoroutines break the chain.
		TimeSec--;
		if(TimeSec < 0)
			TimeSec = 0;
		format_time();
		StartCoroutine("remove_one_sec");
	}

	private void format_time()
	{
		int sec = 0;
		int min = 0;
		int hour = 0;
		string text = string.Empty;
		
		// For TimeSec 3725 this gives hour 1, min 2 and sec 5. Zero hours or minutes are left out,
		// but seconds always appear.
		hour = TimeSec / 3600;
		min = (TimeSec % 3600) / 60;
		sec = TimeSec % 60;
		
		if(hour > 0)
		{
			text += hour + LanguageScript.get_string(143) + " ";
		}
		
		if(min > 0)
		{
			text += min + LanguageScript.get_string(144) + " ";
		}
		text += sec + LanguageScript.get_string(145);
		
		labelTime.text = text;
	}

	public void wake_up_kitten()
	{
		Toggle();
		panelShowPrice.curr_state = PanelShowPriceScript.state.wake_up;
		panelShowPrice.Toggle();
	}
	
	public void ShowPanelFacebookWakeUp()
	{
		labelFacebook.text = LanguageScript.get_string(67);
		TweenScalePanelWakeUpFacebook.Toggle();
		panelShowPrice.Toggle();
	}
	
	
	public void Close_panel_facebook()
	{
		TweenScalePanelWakeUpFacebook.Toggle();
		panelShowPrice.Toggle();
	}
	
	public void pay_wake_up()
	{
		lastKitten.wake_up();
		panelShowPrice.Toggle();
	}
	
	public void pay_wake_up_potion()
	{
		lastKitten.wake_up();
	}
	
	
	
	public void FacebookInvitWakeUp()
	{
		lastKitten.wake_up();
		TweenScalePanelWakeUpFacebook.Toggle();
	}

	public void launch_running_game()
	{
		// settings.game holds a played flag for each kitten's run dream at the kitten's reference,
		// and for its snow-jump dream three slots later.
		if(!settings.game[lastKitten.get_reference()])
		{
			settings.play_game(lastKitten.get_reference(), 0);
			TaskScript.valid_task(TaskScript.list_task.play_dreams);
			notifDream[0].SetActive(false);
			PlayerPrefs.SetInt("dream_run", 0);
			System.GC.Collect();
			Application.LoadLevel("run");
		}
		else
		{
			last_game_ask = 0;
			panelShowPrice.curr_state = PanelShowPriceScript.state.replay;
			panelShowPrice.Toggle();
			Toggle();
		}
	}

	public void launch_jump_snow()
	{
		if(!settings.game[lastKitten.get_reference() + 3])
		{
			settings.play_game(lastKitten.get_reference(), 1);
			HFScript.valid_hf(HFScript.list_hf.play_dream);
			System.GC.Collect();
			notifDream[1].SetActive(false);
			PlayerPrefs.SetInt("dream_jump", 0);
			Application.LoadLevel("jump_snow");
		}
		else
		{
			last_game_ask = 1;
			panelShowPrice.curr_state = PanelShowPriceScript.state.replay;
			panelShowPrice.Toggle();
			Toggle();
		}
	}

	public void replay_game()
	{
		if(last_game_ask == 0)
		{
			settings.play_game(lastKitten.get_reference(), 0);
			System.GC.Collect();
			// Only the scene launch is guarded by loadGame; play_game runs on every call.
			if(!loadGame)
				StartCoroutine(LaunchRun());
		}
		else
		{
			settings.play_game(lastKitten.get_reference(), 1);
			System.GC.Collect();
			if(!loadGame)
				StartCoroutine(LaunchSnow());
		}
	}

	IEnumerator LaunchRun()
	{
		loadGame = true;
		float fadeTime = fadingScript.BeginFade(1);
		yield return new WaitForSeconds(fadeTime);
		Application.LoadLevel("run");
	}

	IEnumerator LaunchSnow()
	{
		loadGame = true;
		float fadeTime = fadingScript.BeginFade(1);
		yield return new WaitForSeconds(fadeTime);
		Application.LoadLevel("jump_snow");
	}


	 private void Toggle()
	{
		
		bool tAffiche = false;
		if(transform.localScale.x > 0)
			tAffiche = true;
		

		panelManager.CloseAll();
		


		if(!tAffiche)
		{
			tweenScale.Toggle();
		}
	}

}
