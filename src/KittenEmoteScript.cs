/*
 * Drives a kitten's facial emotes and its reaction to touches. Update restarts the blink and
 * random_face coroutines whenever their flags show the previous run has ended, and eases animator
 * layer 1 toward 1 or 0 depending on enable. While the controller state is master_on, it times
 * each Fire1 press that lands on the kitten. A hold makes the kitten smile and, once past 5
 * seconds, raises mood. A tap under 0.12 seconds counts as a hit that lowers mood and sets sad or
 * angry, and every fifth longer tap raises mood. random_face clears the expressions and picks a
 * new one, either from a random roll or from the values in KittenStatsScript.
 */
using UnityEngine;
using System.Collections;

public class KittenEmoteScript : MonoBehaviour{
	/// <summary>
	/// random_face plays index 0 to 2, so at least three sources are needed; hit_sound is used the
	/// same way.
	/// </summary>
	public AudioSource[] clip_miauler;
	public AudioClip[] hit_sound;
	public float speed_weight = 0.5f;

	private Transform hitParticlesTransform;
	private ParticleSystem hit_particles;
	private KittenControllerScript kittenScripts;
	private Animator animator;
	private float tmp_weight;
	private float startTimeTouch;
	private Vector3 lastTouchPos;
	private ParticleSystem hearth_break;
	private ParticleSystem hearth_full;
	/// <summary>
	/// Counts hits and is never reset here: the first two hits make the kitten sad, and every hit
	/// from the third on makes it angry.
	/// </summary>
	private int count_hit;
	private KittenStatsScript kittenStats;

	private bool sendInfoTuto;
	private TutorialScript tutorialScript;
	/// <summary>
	/// Counts releases longer than 0.12 seconds; the fifth one resets it to 0 and raises mood.
	/// </summary>
	private int count;

	/// <summary>
	/// can_blink and can_change_state are cleared by their coroutines while they run, so Update
	/// does not start overlapping copies.
	/// </summary>
	private bool can_blink = true;
	private bool enable = true;
	private bool can_change_state = true;

	void Awake(){
		animator = GetComponent<Animator>();
		kittenScripts = GetComponent<KittenControllerScript>();
		if(GameObject.Find("_Tutorial")){
			tutorialScript= GameObject.Find("_Tutorial").GetComponent<TutorialScript>();
		}

		// The hit and heart particles are looked up only when hearth_full_particles exists;
		// otherwise these fields stay null.
		if(GameObject.Find("hearth_full_particles")){
			hitParticlesTransform = GameObject.Find("hit_particles").transform;
			hit_particles = hitParticlesTransform.GetComponent<ParticleSystem>();

			hearth_full = GameObject.Find("hearth_full_particles").GetComponent<ParticleSystem>();
			hearth_break = GameObject.Find("hearth_break_particles").GetComponent<ParticleSystem>();
		}
		if (GetComponent<KittenStatsScript>())
			kittenStats = GetComponent<KittenStatsScript>();
		// Any stored tutorial value other than 10 makes the first petting smile report step 1 to
		// tutorialScript.
		if(PlayerPrefs.GetInt("tutorial",0) != 10)
		{
			sendInfoTuto = true;
		}
	}
	

	void Update(){
		if(can_change_state){
			// Started by name so that a hit can stop and restart it with
			// StopCoroutine("random_face").
			StartCoroutine("random_face");
		}
		if(can_blink){
			StartCoroutine(blink());
		}

		if(enable){

			// t is speed_weight times deltaTime: at 0.5 and 60 fps, t is about 0.0083, so each
			// frame closes under 1% of the remaining gap and the weight eases in rather than
			// taking a fixed time.
			tmp_weight = Mathf.Lerp(tmp_weight,1,speed_weight*Time.deltaTime);
			animator.SetLayerWeight(1,tmp_weight);
		}
		else{

			tmp_weight = Mathf.Lerp(tmp_weight,0,speed_weight*Time.deltaTime);
			animator.SetLayerWeight(1,tmp_weight);
		}

		// GENERAL KITTEN INTERACTION
		if(kittenScripts && kittenScripts.curr_state == KittenControllerScript.state.master_on){
			if (Input.GetButtonDown("Fire1"))
			{
				startTimeTouch = Time.realtimeSinceStartup;		
			}
			else if (Input.GetButton("Fire1"))
			{
				if(current_touch())
				{
					float touchedTime = Time.realtimeSinceStartup - startTimeTouch;
					// Cancels the 2 second timer left by an earlier release, so it cannot clear a
					// smile that is still being held.
					StopCoroutine("stop_smile_cour");
					// A hold of 0.15 to 5 seconds starts a smile; after 5 seconds mood gains 1000
					// each time hearth_full is not already playing.
					if(touchedTime >0.15f && touchedTime < 5f && !animator.GetBool("smile")){
						animator.CrossFade("emote_smile",0.3f,1);
						animator.SetBool("smile",true);
						animator.SetBool("sad",false);
                        TaskScript.valid_task(TaskScript.list_task.pet_cat);
						if(sendInfoTuto){
							tutorialScript.valid_step(1);
						}
					}
					else if(touchedTime > 5f && !hearth_full.isPlaying){
						kittenStats.my_mood +=1000;
						hearth_full.Play();
					}
				}
				else if(animator.GetBool("smile")){
						animator.SetBool("smile",false);
				}

			}
			else if (Input.GetButtonUp("Fire1") && !CameraInterfaceScript.raycast_touch_interface())
			{
				if(animator.GetBool("angry") || animator.GetBool("sad")){
					animator.SetBool("smile",false);
				}
				StartCoroutine("stop_smile_cour");

				if(current_touch() ){
					// A release under 0.12 seconds counts as a hit; a release of exactly 0.12
					// seconds matches neither branch.
					if(Time.realtimeSinceStartup - startTimeTouch < 0.12F){
						kittenStats.my_mood -=3000;
						count_hit++;
						hearth_break.Play();
						// The restart runs false_all right away, so the sad or angry flag set
						// below remains until the next random_face.
						StopCoroutine("random_face");
						StartCoroutine("random_face");
						animator.CrossFade("hit_cat",0.1f);
						hitParticlesTransform.position = lastTouchPos;
						if(count_hit<3)
						{
							animator.SetBool("sad",true);
						}
						else
						{
							animator.SetBool("angry",true);
						}
						if(hit_particles.isPlaying){
							hit_particles.Stop();
						}
						hit_particles.Play();

						// The int overload excludes the maximum, so this picks 0, 1 or 2.
						int randomSound = Random.Range(0,3);
						AudioSource.PlayClipAtPoint(hit_sound[randomSound],Vector3.zero);
					}
					else if(Time.realtimeSinceStartup - startTimeTouch > 0.12F){
						count++;
						if(count >= 5) {
						count = 0;
						if(!hearth_full.isPlaying){
							kittenStats.my_mood +=1000;
							hearth_full.Play();
						}
					}
				}
			}
		}
	}

	}
	//raycast on touch pos
	bool current_touch(){
		Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		// Hits within 2 units only, filtered by layer mask 512, and never while the pointer is
		// over the interface.
		if(!CameraInterfaceScript.raycast_touch_interface() && Physics.Raycast(r,out hit,2,512)){
			lastTouchPos = hit.point;
			return true;
		}
		return false;
	}
	IEnumerator stop_smile_cour(){
		yield return new WaitForSeconds(2);
		animator.SetBool("smile",false);
	}

	/// <summary>
	/// Blinks the kitten.
	/// </summary>
	IEnumerator blink(){
		// Blocks new blinks for the whole run: 0.1 seconds closed plus a wait of 6 to 9 whole
		// seconds.
		can_blink = false;
		animator.SetBool("blink",true);
		yield return new WaitForSeconds(0.1f);
		animator.SetBool("blink",false);
		yield return new WaitForSeconds(Random.Range(6,10));
		can_blink = true;
	}

	/// <summary>
	/// Randoms the face of the kitten.
	/// </summary>
	IEnumerator random_face(){
		can_change_state = false;
		false_all();
		bool has_priority =false;
		// Low sleep forces 80, which falls in the yawn range. With enough sleep, all four stats
		// under 2000 give angry, and otherwise mood alone under 2000 gives sad; both skip the
		// random face. A set sleep flag forces 101, which matches no range.
		int random = Random.Range(0,100);	if(kittenStats) {		if(kittenStats.my_sleep<2000) {			random = 80;		} else {			if(kittenStats.my_mood < 2000 && kittenStats.my_hunger < 2000 && kittenStats.my_poop < 2000 && kittenStats.my_fur < 2000 ){				has_priority =true;				animator.SetBool("angry",true);			}			else if(kittenStats.my_mood < 2000){				has_priority =true;				animator.SetBool("sad",true);			}		}	}		if(animator.GetBool("sleep")&& animator.GetBool("sleep")) {

			random = 101;
		}
		if(!check_available() && enable && !has_priority){

			
			// The roll splits into 40% miauler, then 12% each for dream, surprise, grimace, yawn
			// and complice.
			if(random>=0  && random<40)
			{
				animator.SetBool("miauler",true);
				clip_miauler[Random.Range(0,3)].Play();
			}
			else if(random>=40 && random < 52){
				animator.SetBool("dream",true);
			}
			else if(random>=52 && random < 64)
			{
				animator.SetBool("surprise",true);
			}
			else if(random>=64 && random < 76)
			{
				animator.SetBool("grimace",true);
			}
			else if(random>=76  && random < 88)
			{
				animator.SetBool("yawn",true);
			}
			else if(random>=88  && random <100)
			{
				animator.SetBool("complice",true);
			}
		}
		// Only the short expressions are cleared after half a second, while sad and angry stay;
		// the next run waits 4 to 7 more seconds.
		yield return new WaitForSeconds(0.5f);
		animator.SetBool("yawn",false);
		animator.SetBool("surprise",false);
		animator.SetBool("grimace",false);
		animator.SetBool("dream",false);
		animator.SetBool("complice",false);
		animator.SetBool("miauler",false);
		yield return new WaitForSeconds(Random.Range(4,8));
		can_change_state = true;
	}

	/// <summary>
	/// Checks if the kitten is available.
	/// </summary>
	bool check_available(){
		// A smiling kitten counts as busy, so random_face leaves its face alone.
		if(animator.GetBool("smile")) return true;

		return false;
	}

	/// <summary>
	/// Sets all animator variable in false.
	/// </summary>
	void false_all(){
		// miauler, smile, blink and sleep are not reset here.
		animator.SetBool("complice",false);
		animator.SetBool("sad",false);
		animator.SetBool("angry",false);
		animator.SetBool("dream",false);
		animator.SetBool("yawn",false);
		animator.SetBool("surprise",false);
		animator.SetBool("grimace",false);
	}

	public void hide_emote_time(float time){
		StartCoroutine(hide_emote(time));
	}
	IEnumerator hide_emote(float time){
		// The emote layer fades toward 0 for the given seconds and then fades back in.
		define_enable = false;
		yield return new WaitForSeconds(time);
		define_enable = true;
	}

	/// getter setter
	public bool define_enable{
		get{
			return enable;
		}
		set{
			enable = value;
		}
	}
	
}
