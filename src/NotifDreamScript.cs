/*
 * On each enable, shows the notif badge with the sum of the saved dream_jump and dream_run counts
 * when it is positive.
 */
using UnityEngine;

public class NotifDreamScript : MonoBehaviour {

	public GameObject notif;
	public UILabel label;

	int count;

	void Start () {
	
	}

	void OnEnable(){
		count = PlayerPrefs.GetInt ("dream_jump", 0) + PlayerPrefs.GetInt ("dream_run", 0);
		if (count > 0) {
			notif.SetActive (true);
			label.text = "" + count;
		}
	}

	void Update () {
	
	}
}
