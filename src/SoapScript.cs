/*
 * Each time a soap object is enabled, it gets a random uniform scale between 0.5 and 1. The static
 * count goes up by one on enable and down by one on disable, so it tracks how many are active at
 * once.
 */
using UnityEngine;

public class SoapScript : MonoBehaviour {

  public Vector3 start_size= new Vector3(0.1f,0.1f,1f);
  private Vector3 target_size;
  public float speed=1f;
  public static int count;

	void OnDisable() {
	   count-=1;
	}
	
	void OnEnable() {
		float gros= Random.Range(0.5f,1f);
	  	target_size=new Vector3(gros,gros,gros);
		transform.localScale= target_size;
		count+=1;
	}
	void OnTriggerEnter (Collider other) {
	   
	}
}
