/*
 * Shows and charges the gem price for waking a sleeping kitten or for replaying a dream.
 * curr_state is set by PanelSleepScript before each Toggle and chooses the text, the price and the
 * buy button position. pay calls back into PanelSleepScript to perform the action, then deducts
 * the gems.
 */
using UnityEngine;

public class PanelShowPriceScript : MonoBehaviour
{
	public PanelSleepScript panelSleep;

	public UILabel text;
	public UILabel price;

	public state curr_state;
	public enum state {wake_up, replay}


	public GameObject buttonBuy;

	public TweenScale tweenScaleNoMoney;

	private TweenScale tweenScale;
	private GameSettingsScript settings;
	private PanelManagerScript panelManager;
	private PanelBotScript panelBot = null;

	void Awake()
	{
		if(GameObject.Find("UI Root"))
			panelManager = GameObject.Find("UI Root").GetComponent<PanelManagerScript>();
		if(GameObject.Find("Panel_bot"))
			panelBot = GameObject.Find("Panel_bot").GetComponent<PanelBotScript>();

		settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
		tweenScale = GetComponent<TweenScale>();
		curr_state = state.wake_up;
	}

	void Update()
	{

	}

	public void Toggle()
	{

		// Tutorial step 11 shows a free wake-up. The wake-up buy button sits at x -80, while
		// replay centres it at x 0.
		if(curr_state == state.wake_up && PlayerPrefs.GetInt("tutorial", 0) == 11)
		{
			text.text = LanguageScript.get_string(31);
			price.text = "0";
			buttonBuy.transform.localPosition = new Vector3(-80, -40, 0);
		}
		else if(curr_state == state.wake_up)
		{
			text.text = LanguageScript.get_string(31);
			price.text = "7";
			buttonBuy.transform.localPosition = new Vector3(-80, -40, 0);
		}
		else if(curr_state == state.replay)
		{
			text.text = LanguageScript.get_string(32);
			price.text = "2";
			buttonBuy.transform.localPosition = new Vector3(0, -40, 0);
		}


		// Visibility is read from the x scale before CloseAll, so the panel scales in only when it
		// was hidden.
		bool tAffiche = false;
		if(transform.localScale.x > 0)
			tAffiche = true;
		

		panelManager.CloseAll();
		


		if(!tAffiche)
		{
			tweenScale.Toggle();
		}
	}

	public void close()
	{
		// Closing hands control back to the sleep panel, which scales itself and restarts its
		// countdown.
		tweenScale.Toggle();
		panelSleep.toggle_same_kitte();
	}

	public void pay()
	{
		// A tap while the paid dream already fades in pays nothing more.
		if(panelSleep.loadGame)
			return;

		// The wake-up takes the 7 gems it shows, and none during the tutorial's wake-up (step 11, 12 once woken).
		if(curr_state == state.wake_up && (settings.emerald >= 7 || PlayerPrefs.GetInt("tutorial", 0) == 11))
		{
			panelSleep.pay_wake_up();
			if(PlayerPrefs.GetInt("tutorial", 0) != 12)
			{
				settings.emerald -= 7;
			}
		}
		else if(curr_state == state.wake_up)
		{
			tweenScale.Toggle();
			if(panelBot)
				panelBot.in_app_panel_toggle();
			else
				tweenScaleNoMoney.Toggle();
		}

		if(curr_state == state.replay && settings.emerald >= 2)
		{
			panelSleep.replay_game();
			settings.emerald -= 2;
			
		}
		else if(curr_state == state.replay)
		{
			// With fewer than 2 gems, the panel closes and the in-app panel opens through
			// Panel_bot if it exists. Otherwise the local no-money popup opens.
			tweenScale.Toggle();
			if(panelBot)
				panelBot.in_app_panel_toggle();
			else
				tweenScaleNoMoney.Toggle();
		}
	}
}
