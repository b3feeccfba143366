using UnityEngine;

/// <summary>
/// Makes the room's kittens from the kitten prefab: the first one where the tutorial's chosen
/// kitten stood, and when the room loads the ones already saved, here at this object's place.
/// </summary>
public class GenerateKittenScript : MonoBehaviour
{
	public GameObject prefab_kitten;

	private GameSettingsScript settings;

	void Awake(){
		settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();

		if(settings.kitten_count >= 1){
			GameSettingsScript.first_kitten = make_kitten(0, transform.position, transform.rotation);
		}
		// The second kitten stands one unit aside; each is the other's other_kitten.
		if(settings.kitten_count >= 2){
			GameSettingsScript.second_kitten = make_kitten(1, transform.position + Vector3.right, transform.rotation);
			GameSettingsScript.first_kitten.other_kitten = GameSettingsScript.second_kitten;
			GameSettingsScript.second_kitten.other_kitten = GameSettingsScript.first_kitten;
		}
	}

	/// <summary>
	/// The kitten's type was saved by settings.add_cat just before; its look comes from there.
	/// </summary>
	public void generate_first_kitten(Vector3 position, Quaternion rotation, int type){
		GameSettingsScript.first_kitten = make_kitten(0, position, rotation);
	}

	// The reference is set before the kitten's Start, where it is read.
	private KittenControllerScript make_kitten(int reference, Vector3 position, Quaternion rotation){
		GameObject go = Instantiate(prefab_kitten, position, rotation) as GameObject;
		go.GetComponent<KittenCustomizeScript>().reference = reference;
		return go.GetComponent<KittenControllerScript>();
	}
}
