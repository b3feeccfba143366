using UnityEngine;

public class TakeScreenshotScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Button handler.
	/// </summary>
	public void button_touch(){
	}
}
