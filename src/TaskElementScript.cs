/*
 * Finds the "_Task" object's TaskScript when it wakes; collect_task then hands this element's
 * reference number to that script's collect method.
 */
using UnityEngine;

public class TaskElementScript : MonoBehaviour {

	public UILabel description;
	public UILabel gold;
	public GameObject button;
	public GameObject go;
	public int reference;
    TaskScript taskScript;

	void Awake(){
    taskScript= GameObject.Find("_Task").GetComponent<TaskScript>();
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	public void collect_task(){
	  taskScript.collect(reference);
	}
}
