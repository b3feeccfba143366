/*
 * Shows one kitten's saved look and swaps its accessories. Start calls refresh, which hides every
 * accessory, reads this kitten's slots and shine flag from PlayerPrefs using keys built from
 * reference, takes the body material from the shared GameSettingsScript, and then turns on the
 * stored items. equip_item swaps the visible item for one body slot and records that slot in
 * last_marker. save_stuff later writes an item to the PlayerPrefs key of that recorded slot, so
 * equip_item has to run first or the wrong key is written. A shine flag of 1 plays the shine
 * particles for 15 seconds and then clears the flag.
 */
using UnityEngine;
using System.Collections;

public class KittenCustomizeScript : MonoBehaviour
{
	public Renderer kitten_renderer;
	/// <summary>
	/// Index of this kitten: it is appended to every stuff and shine key and indexes
	/// settings.my_kittens, while 0 and 1 select the first or second kitten keys for the newer item
	/// categories.
	/// </summary>
	public int reference;
	private GameSettingsScript settings;
	/// <summary>
	/// Indexed by the ids stored for the four slots, so every stored id other than -1 must be a
	/// valid index here.
	/// </summary>
	public GameObject[] all_stuff;
	public GameObject[] new_stuff;
	public GameObject[] new_jewel;
	public GameObject[] new_glasses;
	public GameObject[] new_neck;
	public GameObject[] new_eyes;

	public ParticleSystem[] shineParticles;

	/// <summary>
	/// -1 means nothing shown; when reference is neither 0 nor 1, refresh reads no key, so these
	/// keep their current values.
	/// </summary>
	private int new_helmet = -1;
	private int new_jewel_pos = -1;
	private int new_glasse_pos = -1;
	private int new_neck_pos = -1;
	private int new_eyes_pos = -1;

	private int stuff_head;
	private int stuff_ears;
	private int stuff_neck;
	private int stuff_glass;
	/// <summary>
	/// Set by equip_item and read by save_stuff; before any equip it holds the enum default hat, so
	/// save_stuff writes the head key.
	/// </summary>
	private marker last_marker;
	private int shine;

	public enum marker{
		hat,
		ears,
		neck,
		glass,
	}
	void Awake(){
		// Done in Awake so settings is ready when Start calls refresh.
		settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
	}

	void Start(){
		// refresh loads shine before the check.
		refresh();
		if(shine == 1){
			foreach(ParticleSystem a in shineParticles){
				a.Play();
			}
			StartCoroutine(stop_shine());
		}

		// A my_kittens value of 6 enlarges this kitten to 1.3 times its size.
		if(settings.my_kittens[reference] == 6){
			transform.localScale = new Vector3(1.3f,1.3f,1.3f);
		}

	}
	/// <summary>
	/// refreshs the preferences
	/// </summary>
	public void refresh(){
		Hide_all(new_stuff);
		Hide_all(new_jewel);
		Hide_all(new_glasses);
		Hide_all(new_neck);
		Hide_all(new_eyes);

		// A missing key gives -1, an empty slot; the shine key has no underscore before the index.
		stuff_head = PlayerPrefs.GetInt("stuff_head_"+reference,-1);
		stuff_ears = PlayerPrefs.GetInt("stuff_ears_"+reference,-1);
		stuff_neck = PlayerPrefs.GetInt("stuff_neck_"+reference,-1);
		stuff_glass = PlayerPrefs.GetInt("stuff_glass_"+reference,-1);
		shine = PlayerPrefs.GetInt("shine"+reference,0);

		kitten_renderer.material=settings.get_material_body(reference);

		foreach(GameObject i in all_stuff){
			i.SetActive(false);
		}
		// Everything was hidden just above, so only stored slots show; two slots holding the same
		// id both activate that one object.
		foreach(int i in new int[]{stuff_head, stuff_ears, stuff_neck, stuff_glass}){
			if(i != -1){
				all_stuff[i].SetActive(true);
			}
		}

		if(reference == 0){
			new_helmet = PlayerPrefs.GetInt("first_kitten_helmet",-1);
		}
		else if(reference == 1){
			new_helmet = PlayerPrefs.GetInt("second_kitten_helmet",-1);
		}
		if(new_helmet != -1){
			new_stuff[new_helmet].SetActive(true);
		}

		if(reference == 0){
			new_jewel_pos = PlayerPrefs.GetInt("first_kitten_jewel",-1);
		}
		else if(reference == 1){
			new_jewel_pos = PlayerPrefs.GetInt("second_kitten_jewel",-1);
		}
		if(new_jewel_pos != -1){
			new_jewel[new_jewel_pos].SetActive(true);
		}

		if(reference == 0){
			new_glasse_pos = PlayerPrefs.GetInt("first_kitten_glasse",-1);
		}
		else if(reference == 1){
			new_glasse_pos = PlayerPrefs.GetInt("second_kitten_glasse",-1);
		}
		if(new_glasse_pos != -1){
			new_glasses[new_glasse_pos].SetActive(true);
		}

		if(reference == 0){
			new_neck_pos = PlayerPrefs.GetInt("first_kitten_neck",-1);
		}
		else if(reference == 1){
			new_neck_pos = PlayerPrefs.GetInt("second_kitten_neck",-1);
		}
		if(new_neck_pos != -1){
			new_neck[new_neck_pos].SetActive(true);
		}

		// Eyes default to 0, not -1, so a kitten with no saved eyes still shows new_eyes[0].
		if(reference == 0){
			new_eyes_pos = PlayerPrefs.GetInt("first_kitten_eyes",0);
		}
		else if(reference == 1){
			new_eyes_pos = PlayerPrefs.GetInt("second_kitten_eyes",0);
		}
		if(new_eyes_pos != -1){
			new_eyes[new_eyes_pos].SetActive(true);
		}
	}
	/// <summary>
	/// Saves the stuff localy.
	/// </summary>
	/// <param name="newItem">New item.</param>
	public void save_stuff(int newItem){
		// Only stores the id; showing the item is done by equip_item.
		if(last_marker == marker.hat){
			stuff_head = newItem;
			PlayerPrefs.SetInt("stuff_head_"+reference,newItem);
		}
		else if(last_marker == marker.ears){
			stuff_ears = newItem;
			PlayerPrefs.SetInt("stuff_ears_"+reference,newItem);
		}
		else if(last_marker == marker.neck){
			stuff_neck = newItem;
			PlayerPrefs.SetInt("stuff_neck_"+reference,newItem);
		}
		else if(last_marker == marker.glass){
			stuff_glass = newItem;
			PlayerPrefs.SetInt("stuff_glass_"+reference,newItem);
		}

	}
	/// <summary>
	/// Equip stuff item on the complete body.
	/// id : The id of the item.
	/// mark : The item Of return the marker on the body.
	/// </summary>
	public void equip_item(int id,marker mark){
		last_marker = mark;
		// Hides the slot's previous item before replacing its id: with the hat slot holding 3,
		// equip_item(5, hat) hides all_stuff[3] and shows all_stuff[5], and an id of -1 empties
		// the slot. Nothing is saved until save_stuff.
		if(mark == marker.hat && stuff_head != -1){
			all_stuff[stuff_head].SetActive(false);
		}
		else if(mark == marker.ears && stuff_ears != -1){
			all_stuff[stuff_ears].SetActive(false);
		}
		else if(mark == marker.glass && stuff_glass != -1){
			all_stuff[stuff_glass].SetActive(false);
		}
		else if(mark == marker.neck && stuff_neck != -1){
			all_stuff[stuff_neck].SetActive(false);
		}

		if(mark == marker.hat){
			stuff_head = id;
		}
		else if(mark == marker.ears){
			stuff_ears = id;
		}
		else if(mark == marker.neck){
			stuff_neck = id;
		}
		else if(mark == marker.glass){
			stuff_glass = id;
		}


		if(id != -1){
			all_stuff[id].SetActive(true);
		}
	}

	IEnumerator stop_shine(){

		// Clearing the flag after the 15 seconds keeps the next Start from playing the shine
		// again.
		yield return new WaitForSeconds(15);
		foreach(ParticleSystem a in shineParticles){
			a.Stop();
		}
		PlayerPrefs.SetInt("shine"+reference,0);
	}

	/// <summary>
	/// Hide all array element.
	/// </summary>
	void Hide_all(GameObject[] table){
		foreach(GameObject i in table){
			i.SetActive(false);
		}
	}
}
