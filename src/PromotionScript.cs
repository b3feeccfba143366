/*
 * Runs a timed in-app promotion that starts at most once per calendar day, opening a panel with a
 * 600 second countdown. The remaining time is kept in PlayerPrefs so that a restart resumes it.
 * Awake resumes a countdown saved today, Start may begin a new one, and FixedUpdate refreshes both
 * labels until the time runs out.
 */
using System;
using UnityEngine;

public class PromotionScript : MonoBehaviour
{
	public GameObject go;
	public UILabel labelTime;
	public UILabel labelTimePanel;
	public TweenScale tweenScale;
	public UILabel price;
	public PanelInAppScript panelInApp;

	private float startTime;
	private float rest;

	private bool launch;
	private int waitingTime = 600; // 10min

	private PanelManagerScript panelManager;
	private GameSettingsScript settings;

	private void Awake()
	{
		settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
		if (GameObject.Find("UI Root")){
			panelManager = GameObject.Find("UI Root").GetComponent<PanelManagerScript>();
		}
		// A positive remainder saved today resumes without opening the panel, since
		// StartPromo(false) keeps the loaded rest.
		if (PlayerPrefs.GetFloat("rest", 0) > 0)
		{
			// Days are counted from DateTime.MinValue, so no other month or year counts as today.
			if (PlayerPrefs.GetInt("lastPromoDay",0) == (DateTime.Today - DateTime.MinValue).Days)
			{
				rest = PlayerPrefs.GetFloat("rest", waitingTime);
				StartPromo(false);
			}
		}

		panelInApp = GameObject.Find("Panel_InApp").GetComponent<PanelInAppScript>();
        

	}
    
	private void Start()
	{
		// A new promo needs low emeralds or nbr_day equal to 4, no promo started today, and more
		// than 10 seconds since launch.
		if (settings.emerald <= 3 || PlayerPrefs.GetInt("nbr_day") == 4)
		{
			if (PlayerPrefs.GetInt("lastPromoDay",0) != (DateTime.Today - DateTime.MinValue).Days && Time.realtimeSinceStartup > 10)
			{
				StartPromo(true);
			}
		}
	}

	private void Update()
	{
		
	}
	private void OnDisable()
	{
		
	}

	public void Toggle()
	{
		bool open = false;
		panelInApp.RefreshPrice ();
		// A positive x scale marks the panel as open; CloseAll runs either way, and the tween
		// reopens the panel only if it was closed.
		if (tweenScale.transform.localScale.x > 0)
			open = true;

		panelManager.CloseAll();

		if (!open)
			tweenScale.Toggle();
	}

    
	private void FixedUpdate()
	{
		if (launch) format_time();
	}

	public void StartPromo(bool toggle)
	{
		PlayerPrefs.SetInt("lastPromoDay", (DateTime.Today - DateTime.MinValue).Days);
		if (toggle){
			rest = waitingTime; 	
			Toggle();
		}
		launch = true;
		startTime = Time.realtimeSinceStartup;
		go.SetActive(true);
	}

	public void StopPromo()
	{
		PlayerPrefs.SetInt("rest", 0);
		launch = false;
		go.SetActive(false);
	}

	private void format_time()
	{
		// Example: rest 600 with 125.4 seconds elapsed gives a gap of 474.6, truncated to 474,
		// which shows 7:54; seconds under 10 get a leading zero, as in 7:05.
		float gap = rest + (startTime - Time.realtimeSinceStartup);
		if (gap <= 0)
		{
			StopPromo();
		}
		float seconds = 0f;
		int minutes = 0;
		string text = string.Empty;
		minutes = ((int)gap % 3600) / 60;
		seconds = (int)gap % 60;
		if (seconds == 60)
		{
			seconds = 0;
		}
		if (seconds >= 10)
		{
			text = minutes + ":" + seconds.ToString("F0");
		}
		else
		{
			text = minutes + ":0" + seconds.ToString("F0");
		}
		labelTime.text = text;
		labelTimePanel.text = text;
       	
		if (gap <= 0f)
		{
			gap = 0f;
		}
		// Saving the remainder, clamped at zero, on each tick lets Awake resume it after a
		// restart.
		PlayerPrefs.SetFloat("rest", gap);
	}
}
