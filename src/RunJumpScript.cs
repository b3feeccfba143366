/*
 * Each time the jump obstacle is enabled, it picks one of two looks with equal chance: it shows
 * every barrier object and hides every bush, or the reverse.
 */
using UnityEngine;

public class RunJumpScript : MonoBehaviour {

	public GameObject[] barrier;
	public GameObject[] bush;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void OnEnable(){
		int element_choice=Random.Range(0, 2);
		if(element_choice==0){
		  active_list(barrier);
		  desactive_list(bush);
		}else{
		  active_list(bush);
		  desactive_list(barrier);
		}
	}
	
	void active_list(GameObject[] elements ){
		foreach(GameObject element in elements){
			element.SetActive(true);
		}
	}
	void desactive_list(GameObject[] elements){
		foreach(GameObject element in elements){
			element.SetActive(false);
		}
	}
}
