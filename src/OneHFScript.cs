/*
 * One reward row in a task list. change_state sets three children: unvalid shows the emerald,
 * button_money adds the take button, and valid shows only the check mark. Awake starts every row
 * in unvalid. Pressing the button plays a click and asks hfScript to pay out for this row's
 * reference.
 */
using UnityEngine;

public class OneHFScript : MonoBehaviour {
	public UILabel description;
	public UILabel emerald_label;

	public GameObject emerald;
	public GameObject valid;
	public GameObject button_take;

	public HFScript hfScript;
	public AudioClip audio_button;

	public enum state{unvalid, button_money, valid}
	state curr_state;
	public int reference;

	void Awake () {
		change_state(state.unvalid);
	}

	void Start () {
	
	}

	public void change_state(state stt){
		curr_state = stt;
		if(curr_state == state.unvalid){
			NGUITools.SetActive(emerald, true);
			NGUITools.SetActive(button_take, false);
			NGUITools.SetActive(valid, false);
		} if(curr_state == state.button_money){
			NGUITools.SetActive(button_take, true);
			NGUITools.SetActive(emerald, true);
			NGUITools.SetActive(valid, false);
		} if(curr_state == state.valid){
			NGUITools.SetActive(valid, true);
			NGUITools.SetActive(button_take, false);
			NGUITools.SetActive(emerald, false);
		}
	}

	public void button_money(){
		// The clip plays at the world origin, not at the button.
		AudioSource.PlayClipAtPoint (audio_button, new Vector3 (0, 0, 0));
		hfScript.take_money (reference);
	}

	public void define_description(string str){
		description.text = str;
	}

	public void define_reward(string str){
		emerald_label.text = str;
	}

	void Update () {
	
	}
}
