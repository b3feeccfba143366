/*
 * Loads the "level" scene when Escape is held or get_back_home is called.
 */
using UnityEngine;

public class WollPanelGameScript : MonoBehaviour {

	void Start () {

	}
	
	void Update () {

	if(Input.GetKey(KeyCode.Escape))
	{
		get_back_home();
	}

	}

	public void get_back_home(){

		Application.LoadLevel ("level");

	}
}
