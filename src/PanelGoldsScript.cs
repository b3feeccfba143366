/*
 * Sells gold for emeralds at fixed price tiers and toggles its own panel through a scale tween.
 * When the player cannot afford a tier, it opens the in-app purchase panel instead. The shared
 * GameSettingsScript holds both balances.
 */
using UnityEngine;

public class PanelGoldsScript : MonoBehaviour {

	public AudioClip clip;
	//private
	private PanelManagerScript	panelManager;
	private TweenScale			tweenScale;
	private GameSettingsScript settings;
	private PanelInAppScript 	panelInApp;

	//------------------------->UPDATE
	void Awake(){
		// "_GameSettings" and "Panel_InApp" are looked up without a check, so both must exist. "UI
		// Root" is optional.
		settings=GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
		tweenScale=this.GetComponent<TweenScale>();
		panelInApp = 	GameObject.Find("Panel_InApp").GetComponent<PanelInAppScript>();
		if (GameObject.Find("UI Root")){
			panelManager = 		GameObject.Find("UI Root").GetComponent<PanelManagerScript>();
		}}
	
	// Use this for initialization
	void Start () {
	}
	//------------------------->TOGGLE STATUS PANEL
	public void Toggle_panel(){
		//***********
		bool status=false;
		// A positive x scale means the panel is open. The state is read before CloseAll runs, so
		// the toggle uses the panel's state before other panels are closed.
		if (this.transform.localScale.x>0)
			status=true;
		if (panelManager){
			panelManager.CloseAll();
		}
		//***********
		if (status){
			tweenScale.PlayReverse();
		}else{
			tweenScale.PlayForward();
		}
	}

	//------------------------->DEBUT
	void Update () {
	
	}
	//------------------------->BUY 500 GOLD
	public void buy_500(){
		// Cost is checked before anything is deducted. With 14 emeralds nothing changes and the
		// in-app panel is toggled instead.
		if (settings.emerald>=15){
			settings.emerald-=15;
			settings.gold+=500;
			AudioSource.PlayClipAtPoint (clip,Vector3.zero,0.5f);
		}else{
			panelInApp.Toggle();
		}
	}
	//------------------------->BUY 1100+300 GOLD
	public void buy_1400(){
		// Same check-then-deduct pattern, at 30 emeralds for 1400 gold.
		if (settings.emerald>=30){
			settings.emerald-=30;
			settings.gold+=1400;
			AudioSource.PlayClipAtPoint (clip,Vector3.zero,0.5f);
		}else{
			panelInApp.Toggle();
		}
	}
	//------------------------->BUY 2100+400 GOLD
	public void buy_2500(){
		if (settings.emerald>=60){
			settings.emerald-=60;
			settings.gold+=2500;
			AudioSource.PlayClipAtPoint (clip,Vector3.zero,0.5f);
		}else{
			panelInApp.Toggle();
		}
	}
	//------------------------->BUY 6000+500 GOLD
	public void buy_6500(){
		if (settings.emerald>=150){
			settings.emerald-=150;
			settings.gold+=6500;
			AudioSource.PlayClipAtPoint (clip,Vector3.zero,0.5f);
		}else{
			panelInApp.Toggle();
		}
	}
	//------------------------->BUY 12000+2000 GOLD
	public void buy_14000(){
		// Largest tier: 300 emeralds for 14000 gold.
		if (settings.emerald>=300){
			settings.emerald-=300;
			settings.gold+=14000;
			AudioSource.PlayClipAtPoint (clip,Vector3.zero,0.5f);
		}else{
			panelInApp.Toggle();
		}
	}
}
