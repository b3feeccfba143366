/*
 * Trigger zones on the run tutorial: a kitten entering slows time to a tenth and shows the arrow,
 * or restores normal speed and hides it; the last zone marks the tutorial done and hides its
 * decor.
 */
using UnityEngine;

public class TutorialRunScript : MonoBehaviour
{

	public GameObject arrow;
	public bool activate;
	public bool last_one;
	public GameObject tutorial_decor_tuto;
	public RunGroundScript groundTutorial;
	private GameSettingsScript settings;

	void Awake(){
		settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
		if (last_one) {
			if (settings.tuto_run == 1) {
				tutorial_decor_tuto.SetActive (false);
			}
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "kitten") {
			if (last_one) {
				settings.tuto_run = 1;
				groundTutorial.tutorial_area = false;
				tutorial_decor_tuto.SetActive (false);
			}
			if (activate) {				
				Time.timeScale = 0.1f;
				NGUITools.SetActive (arrow, true);
			} else {
				Time.timeScale = 1f;
				NGUITools.SetActive (arrow, false);
			}
		}
	}

}
