/*
 * Drives the settings panel. It opens through the shared panel manager and toggles sound, keeping
 * the choice in PlayerPrefs. It also credits gold and emeralds for promo codes typed into a label.
 * Start depends on UI Root being in the scene to hide several of the panel's buttons.
 */
using UnityEngine;

public class PanelSettingsScript : MonoBehaviour {

	private GameSettingsScript settings;
	
	private PanelManagerScript panelManager;

	public TweenScale tweenScale;

	public GameObject spriteMuted;
	public UILabel label_promo;
	
	void Awake () {
		this.settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
		
		if(GameObject.Find("UI Root")){
			panelManager = GameObject.Find("UI Root").GetComponent<PanelManagerScript>();
		}
	}

	void Start () {

		if(PlayerPrefs.GetInt ("sound_state", 1) == 0){
			spriteMuted.SetActive(true);
		}

		GameObject go;

		go = GameObject.Find("UI Root").transform.Find("Panel_settings/like").gameObject;
		if(go != null){
			go.SetActive(false);
		}

		go = GameObject.Find("UI Root").transform.Find("Panel_settings/share").gameObject;
		if(go != null){
			go.SetActive(false);
		}

		go = GameObject.Find("UI Root").transform.Find("Panel_settings/rate").gameObject;
		if(go != null){
			go.SetActive(false);
		}

		go = GameObject.Find("UI Root").transform.Find("Panel_settings/remove_ads (1)").gameObject;
		if(go != null){
			go.SetActive(false);
		}

		go = GameObject.Find("UI Root").transform.Find("Panel_settings/google_service_button").gameObject;
		if(go != null){
			go.SetActive(false);
		}

	}	

	void Update () {

	}

	/// <summary>
	/// The open state is read from the x scale before CloseAll runs. The tween is toggled only when
	/// the panel was closed (x scale 0 or less).
	/// </summary>
	public void Toggle () {
        
        bool active = false;
        
        if(transform.localScale.x > 0){
            active = true;
        }
        
        panelManager.CloseAll();
        
        if(!active){
            tweenScale.Toggle();
        }
    }

	public void ChangeSound () {

		// A value of 1, or no stored value, becomes 0 and mutes. Any other value becomes 1 and
		// restores sound.
		if(PlayerPrefs.GetInt ("sound_state", 1) == 1){
			PlayerPrefs.SetInt ("sound_state", 0);
			spriteMuted.SetActive(true);

			CheckSoundScript.Mute();
		} else {
			PlayerPrefs.SetInt ("sound_state", 1);
			spriteMuted.SetActive(false);

			CheckSoundScript.ActiveSound();
		}
	}

	public void Rate () {
		Application.OpenURL ("market://details?id=com.velvador.dailykitten");
	}

	/// <summary>
	/// Each code matches only the listed spellings exactly. Each credits once, guarded by its own
	/// PlayerPrefs flag, so entering a code again does nothing.
	/// </summary>
	public void Check_promo_code () {
		if(this.label_promo.text == "FENREVIO" ||
		   this.label_promo.text == "fenrevio" ||
		   this.label_promo.text == "Fenrevio") {


			if(PlayerPrefs.GetInt ("promo_code_1", 0) == 0){
				PlayerPrefs.SetInt ("promo_code_1", 1);
				this.settings.gold += 1000;
				this.settings.emerald += 100;
			}
		}

		if(this.label_promo.text == "garvenex" ||
		   this.label_promo.text == "Garvenex" ||
		   this.label_promo.text == "GarveNex") {
			
			
			if(PlayerPrefs.GetInt ("promo_code_2", 0) == 0){
				PlayerPrefs.SetInt ("promo_code_2", 1);
				this.settings.gold += 100000;
				this.settings.emerald += 100000;
				// Only the second code clears the label after crediting.
				this.label_promo.text = string.Empty;
			}
		}
	}

	public void ShareDailyKitten () {

	}
}
