using UnityEngine;

/// <summary>
/// On each kitten: its needs, from 0 to 10000 where high is good, saved under the reference of
/// the KittenCustomizeScript beside it. A need that becomes full reports its task.
/// </summary>
public class KittenStatsScript : MonoBehaviour
{
	private KittenCustomizeScript kitten_custo;
	private int mood, hunger, poop, fur, sleep;

	void Awake(){
		kitten_custo = GetComponent<KittenCustomizeScript>();
	}

	// Loaded in Start: a kitten made from the prefab gets its reference after Awake.
	void Start(){
		take_new_reference();
	}

	/// <summary>
	/// Reloads the needs of the kitten whose reference the KittenCustomizeScript now holds. A
	/// kitten never saved starts at 5000 each.
	/// </summary>
	public void take_new_reference(){
		mood = PlayerPrefs.GetInt("my_mood" + kitten_custo.reference, 5000);
		hunger = PlayerPrefs.GetInt("my_hunger" + kitten_custo.reference, 5000);
		poop = PlayerPrefs.GetInt("my_poop" + kitten_custo.reference, 5000);
		fur = PlayerPrefs.GetInt("my_fur" + kitten_custo.reference, 5000);
		sleep = PlayerPrefs.GetInt("my_sleep" + kitten_custo.reference, 5000);
	}

	public int my_mood {
		get { return mood; }
		set {
			int old = mood;
			mood = save("my_mood", value);
			if(old < 10000 && mood == 10000){
				TaskScript.valid_task(TaskScript.list_task.full_happy);
			}
		}
	}

	public int my_hunger {
		get { return hunger; }
		set {
			int old = hunger;
			hunger = save("my_hunger", value);
			if(old < 10000 && hunger == 10000){
				TaskScript.valid_task(TaskScript.list_task.full_food);
			}
		}
	}

	public int my_poop {
		get { return poop; }
		set {
			int old = poop;
			poop = save("my_poop", value);
			if(old < 10000 && poop == 10000){
				TaskScript.valid_task(TaskScript.list_task.full_poop);
			}
		}
	}

	public int my_fur {
		get { return fur; }
		set {
			int old = fur;
			fur = save("my_fur", value);
			if(old < 10000 && fur == 10000){
				TaskScript.valid_task(TaskScript.list_task.full_clean);
			}
		}
	}

	public int my_sleep {
		get { return sleep; }
		set { sleep = save("my_sleep", value); }
	}

	// Clamps to 0..10000 and saves; returns the kept value.
	private int save(string key, int value){
		value = Mathf.Clamp(value, 0, 10000);
		PlayerPrefs.SetInt(key + kitten_custo.reference, value);
		return value;
	}
}
