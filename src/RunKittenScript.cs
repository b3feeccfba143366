/*
 * Drives the running kitten. Lane changes set a target x that Update eases toward, and a
 * CharacterController carries the jump and gravity movement. jump() and down() only raise flags,
 * which Update acts on when the kitten is grounded. Trigger hits either end the run (finish, score
 * panel after a delay) or, when settings.tuto_run is not 1, put the kitten back at its start
 * position. Escape or go_home fades out and loads the "level" scene.
 */
using UnityEngine;
using System.Collections;

public class RunKittenScript : MonoBehaviour {

	public float speed=0.5f;
	public float jump_speed=19.0f;
	public float gravity=15.0f;
	public PanelScoreScript panel_score;
	public RunCameraScript run_camera;
	public RunFingerScript run_finger;
	public GameObject[] all_arrow_tuto;
	public FadingScript fadingScript;
	public RunPanelGameScript panel_game;
	public PanelInAppScript panelInApp;
	
	Vector3 next_pos;
	float x_pos;
	Animator animator;
	private Vector3 moveDirection;
	private CharacterController controller;
	private bool isJump;
	private bool goDown;
	private GameSettingsScript settings;
	private bool available=true;
	private bool loadGame;
	private KittenCustomizeScript kitten_custo;
	
	void Awake(){
		settings= GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
		animator= this.GetComponent<Animator>();
		controller = this.GetComponent<CharacterController>();
		kitten_custo=this.GetComponent<KittenCustomizeScript>();
		// The customization component is given the last kitten reference saved in settings.
		kitten_custo.reference=settings.last_kitten_reference;
	}
	
	// Use this for initialization
	void Start () {
		next_pos=transform.localPosition;
		animator.SetBool("run", true );
	}
	
	// Update is called once per frame
	void Update () {
	    next_pos=new Vector3(x_pos,transform.localPosition.y,transform.localPosition.z);
		// Lerp with speed times deltaTime closes only a small part of the gap each frame; at 0.5
		// and 60 fps that is about 0.8%, which gives a smooth slide between lanes.
		transform.localPosition = Vector3.Lerp(transform.localPosition,next_pos,speed*Time.deltaTime);
		if(controller.isGrounded){
			if(animator.GetBool("jump"))
			{
				animator.SetBool("jump", false );
			}
		   if(isJump){
				Time.timeScale=1;
				isJump=false;
				animator.SetBool("jump", true);
				animator.CrossFade("jump_start",0.3f);
				// The upward speed then falls by gravity each second; with the defaults, 19
				// against 15, the kitten rises for about 1.27 s.
				moveDirection.y = jump_speed;
		   }
		   // available lets only one crouch coroutine run at a time; a new down request is ignored
		   // until kitten_down finishes.
		   if(goDown && available){
				available=false;
				StartCoroutine(kitten_down());
		   		animator.SetBool("stoops", true);
				animator.CrossFade("stoops",0.3f);
		   }
		}
		moveDirection.y -= gravity * Time.deltaTime;
        controller.Move(moveDirection * Time.deltaTime);
		
		// GetKey stays true while the key is held, so go_home is called every frame, and the
		// loadGame flag is what keeps it from starting more than one fade.
		if( Input.GetKey(KeyCode.Escape) ) {
	       	// KeyCode.Escape
	        go_home();
	    } 
		
	}
	
	/// <summary>
	/// Keeps the crouch for 0.8 s, then clears both flags so a later down() can crouch again.
	/// </summary>
	IEnumerator kitten_down(){
	  Time.timeScale=1;
	  yield return new WaitForSeconds(0.8f);
	  animator.SetBool("stoops", false);
	  goDown=false;
	  available=true;
	}
	
	public void jump(){
		isJump=true;
	}
	public void down(){
		goDown=true;
	}
	
	public void finish(){
		animator.SetBool("on_back", true );
		animator.CrossFade("couch_on_back",0.5f);
		panel_game.finish=true;
		run_camera.enabled=false;
		run_finger.enabled=false;
		StartCoroutine(end_game());
	}
	IEnumerator end_game(){
		yield return new WaitForSeconds(1f);
		
		if(panel_game.my_score>10000){
		  TaskScript.valid_task(TaskScript.list_task.dream_run_10000);
		}
		// Gold is shown divided by 4 with integer division, so 10 pickups count as 2.
		panel_score.aff(panel_game.my_score,panel_game.my_gold/4);
	}
	
	public void go_home(){
		if(!loadGame){
		StartCoroutine(go_home_cour());
		}
	}
	IEnumerator go_home_cour(){
	   	loadGame=true;
      	// BeginFade returns how long the fade takes, and the scene loads only after that wait.
      	float delay = fadingScript.BeginFade( 1 );
		yield return new WaitForSeconds(delay);
       	Application.LoadLevel("level");
	}
	public void reset(){
		// Restarting costs 2 emeralds and reloads the "run" scene; with fewer, the in-app purchase
		// panel is toggled.
		if(settings.emerald>=2){
		  settings.emerald-=2;
		  Application.LoadLevel("run");
		}else{
			panelInApp.Toggle();
		}
	}
	/// <summary>
	/// Lanes are x -2.97, 0 and 2.97. A step is added only while the kitten is right of the left
	/// lane, and the target is then clamped; for example, a second tap while moving from 0 (target
	/// -5.94) is clamped to -2.97.
	/// </summary>
	public void go_left(){
		Time.timeScale=1;
		if(transform.localPosition.x >-2.97f){
			x_pos-=2.97f;
		}
		if(x_pos <-2.97f){
			x_pos=-2.97f;
		}
	}
	
	public void go_right(){
		Time.timeScale=1;
		if(transform.localPosition.x <2.97f){
			x_pos+=2.97f;
		}
		if(x_pos >2.97f){
			x_pos=2.97f;
		}
	}
	
	void OnTriggerEnter(Collider other) {
	  if(settings.tuto_run==1){
		  if(other.tag== "run_wall"){
			finish();
		  }else if( other.tag=="run_portal" && goDown==false && available==true){
			finish();
		  }else if( other.tag=="gold"){
			  panel_game.add_gold();
		  }
	  }else{
	  // Outside that mode, any wall, portal or gold hit hides the tutorial arrows, resets the
	  // camera and puts the kitten back at its start position in the centre lane.
	  if( other.tag== "run_wall" || (other.tag=="run_portal" && goDown==false && available==true ) || other.tag=="gold" ){
	   foreach(GameObject arrow in all_arrow_tuto){
	     arrow.SetActive(false);
	   }
	   Time.timeScale=1;
	   run_camera.reset();
	   transform.localPosition= new Vector3(0,-2,7.728f);
	   x_pos=0;
	  }
	  }
	  
    }
}
