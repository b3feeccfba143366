/*
 * Toggles its own scale tween and grants a one-time bonus of 30 emeralds on the first call to
 * OpenFightKub.
 */
using UnityEngine;

public class PanelFightKubScript : MonoBehaviour 
{
    public TweenScale tweenScale;
    private GameSettingsScript settings;

    void Awake()
    {
        tweenScale = GetComponent<TweenScale>();
        settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
    }
    void Start()
    {

    }
    void Update()
    {

    }

	public void Toggle()
	{
		tweenScale.Toggle();
	}

	public void OpenDailyPanda()
	{
        
    }
	public void OpenFightKub()
	{
		// The FKPromo key defaults to 0, and setting it to 1 makes every later call do nothing.
		if(PlayerPrefs.GetInt("FKPromo",0) == 0)
		{
			settings.emerald += 30;
			PlayerPrefs.SetInt("FKPromo",1);
		}
	}
	public void Open_first_icon()
	{
	}
	public void Open_second_icon()
	{
	}
}
