/*
 * Shows the first kitten's name from the settings object on this object's label when it wakes;
 * refresh() can be called again to show a later name.
 */
using UnityEngine;

public class TakeNameScript : MonoBehaviour {

	GameSettingsScript settings;
	UILabel label;

	// Use this for initialization
	void Awake () {
		settings=GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
		label= GetComponent<UILabel>();
		refresh();
	}


	public void refresh(){
		label.text= settings.nameFirstKitten;
	}
}
