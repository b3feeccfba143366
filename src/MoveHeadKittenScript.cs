/*
 * Drives the kitten's head tracking and purr sound. While Fire1 is held and the kitten is in
 * master_on, a ray from the cursor sets every LookAtScript target on a layer-8 hit, and a layer-9
 * hit starts the purr. Volume is faded by two flags that are set together as opposite values;
 * fade_out_purr wins if both are true. A 1.5-second timer, restarted on every frame the purr layer
 * is hit, switches to fade-out once those hits stop. active_front polls every 0.1s until the
 * camera is in front of the kitten, then enables the lookats.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MoveHeadKittenScript : MonoBehaviour {
	public LookAtScript[] all_lookat;
	public bool tutorial_kitten;
	bool fade_in_purr;
	bool fade_out_purr;
	AudioSource sound_purr;
	bool active;
	KittenControllerScript kittenScript;
	bool only_once_validate;

	void Awake () {
		sound_purr = GetComponent<AudioSource>();
		kittenScript = GetComponent<KittenControllerScript>();
	}

	void Start(){
		idle_pos();
		if(tutorial_kitten){
		active_all();
		}
	}

	void Update(){
		// The else-if chain means release resets the lookats only on frames where the hold branch
		// did not run.
		if(Input.GetButton("Fire1") && kittenScript && kittenScript.curr_state == KittenControllerScript.state.master_on){
			current_touch(); // appuit
			} else if(Input.GetButtonUp("Fire1")){
			foreach(LookAtScript lookat in all_lookat){
				lookat.reset();
			}
		} else if(fade_in_purr){
			// While fading in, leaving master_on switches straight to fading out.
			if(kittenScript.curr_state != KittenControllerScript.state.master_on){
				fade_in_purr = false;
				fade_out_purr = true;
			}
		}

		if(fade_out_purr){
			stop_purr();
		} else if(fade_in_purr){
			enable_purr();
		}
	}

	public void reset(){
		foreach(LookAtScript lookat in all_lookat){
			lookat.reset();
		}
	}

	bool check_pos_camera(){
		// The camera is in front when its position, in this object's local space, has positive z.
		// all_lookat needs at least one element.
		if(transform.InverseTransformPoint(all_lookat[0].cam_transform.position).z > 0){
			return true;
		} else {
			return false;
		}
	}

	public void active_all(){
		StartCoroutine("active_front");
	}

	/// <summary>
	/// Restarts itself every 0.1s until the camera is in front; idle_pos stops the loop with
	/// StopAllCoroutines.
	/// </summary>
	IEnumerator active_front(){
		active = true;
		bool in_front=false;
		if(check_pos_camera()){
			in_front = true;
			foreach(LookAtScript lookat in all_lookat){
				lookat.reset();
			}
			foreach(LookAtScript lookat in all_lookat){
				lookat.active = true;
			}
		}

		yield return new WaitForSeconds(0.1f);

		if(!in_front){
			StartCoroutine("active_front");
		}
	}

	public void idle_pos(){
		// Also stops any pending stop_purr_cour timer.
		StopAllCoroutines();
		active = false;
		foreach(LookAtScript lookat in all_lookat){
			lookat.idle_pos();
		}
	}

	public void look_at_object(Vector3 focus){
		if(!active){
			active_all();
		}
		// Only a focus point in front of the kitten is tracked; one behind it sends the head to
		// idle.
		if(transform.InverseTransformPoint(focus).z > 0){
			foreach(LookAtScript lookat in all_lookat){
				lookat.target = focus;
			}
		} else {
			idle_pos();
		}
	}

	

	void current_touch(){
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		RaycastHit feetHit;
		// 1 << 8 masks layer 8 only; touches over the interface are ignored.
		if(! CameraInterfaceScript.raycast_touch_interface() && Physics.Raycast(ray, out feetHit, 200, 1 << 8)){
			foreach(LookAtScript lookat in all_lookat){
				lookat.target = feetHit.point;
			}
		}
		if(! CameraInterfaceScript.raycast_touch_interface() && Physics.Raycast(ray, out feetHit, 200, 1 << 9)){
			fade_out_purr=false;
			fade_in_purr=true;
			// Restarting the timer each frame means 1.5s only elapses after layer-9 hits stop.
			StopCoroutine("stop_purr_cour");
			StartCoroutine("stop_purr_cour");
			if(!sound_purr.isPlaying){
				sound_purr.Play();
			}
		} else {	
			fade_in_purr=false;
			fade_out_purr=true;
			// The look_finger entry is validated once per instance, on the first touch that misses
			// layer 9.
			if(!only_once_validate){
				only_once_validate = true;
				HFScript.valid_hf(HFScript.list_hf.look_finger);
			}
		}
	}

	public void stop_now_purr(){
		fade_out_purr = true;
		fade_in_purr = false;
	}

	IEnumerator stop_purr_cour(){
		yield return new WaitForSeconds(1.5f);
		fade_out_purr = true;
		fade_in_purr = false;
	}

	void stop_purr(){
		if(sound_purr.volume > 0){
			// At 0.02 per frame, full volume fades to zero in 50 frames. Fading in at 0.005 takes
			// 200.
			sound_purr.volume = sound_purr.volume -0.02f;
		}
	}

	void enable_purr(){
		if(sound_purr.volume< 1){
			sound_purr.volume = sound_purr.volume +0.005f;
		}
	}

}
