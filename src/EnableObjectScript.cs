/*
 * Mirrors this object's active state onto every object listed in all, whenever it is enabled or
 * disabled.
 */
using UnityEngine;

public class EnableObjectScript : MonoBehaviour {

	public GameObject[] all;
	
	void OnDisable () {
		foreach (GameObject go in all) {
			go.SetActive(false);
		}
	}

	void OnEnable () {
		foreach (GameObject go in all) {
			go.SetActive(true);
		}
	}

	void Start () {
		
	}
	
	void Update () {
		
	}
}
