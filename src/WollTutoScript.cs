using UnityEngine;

/// <summary>
/// This component has no behaviour, because Start and Update are empty.
/// </summary>
public class WollTutoScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
