using UnityEngine;

public class RunColliderScript : MonoBehaviour
{
	public RunKittenScript kitten;
	public RunPanelGameScript panel_game;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	/// <summary>
	/// Hitting a "run_wall" trigger ends the run, and a "gold" trigger adds gold.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "run_wall") 
		{
			kitten.finish();
		}

		else if (other.tag == "gold") 
		{
			panel_game.add_gold();
		}
	}
}
