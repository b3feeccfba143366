using UnityEngine;

/// <summary>
/// On "all_button_progress": the needs bars of the selected kitten, kept current while shown.
/// </summary>
public class PanelInfoScript : MonoBehaviour {

	public ProgressBarScript progress_mood;
	public ProgressBarScript progress_hunger;
	public ProgressBarScript progress_poop;
	public ProgressBarScript progress_fur;
	public ProgressBarScript progress_sleep;

	private KittenStatsScript kittenStats;

	public void KittenSelected(KittenControllerScript kitten){
		kittenStats = kitten.GetComponent<KittenStatsScript>();
	}

	void Update(){
		if (kittenStats) {
			// Needs run from 0 to 10000; the bars from 0 to 1.
			progress_mood.value = kittenStats.my_mood / 10000f;
			progress_hunger.value = kittenStats.my_hunger / 10000f;
			progress_poop.value = kittenStats.my_poop / 10000f;
			progress_fur.value = kittenStats.my_fur / 10000f;
			progress_sleep.value = kittenStats.my_sleep / 10000f;
		}
	}
}
