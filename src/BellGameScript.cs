/*
 * Runs the kitten in the bell-jumping game. The first tap that misses the interface launches the
 * kitten upward. After that, arrow keys and device tilt move it sideways, and its x position wraps
 * between the screen edges. Touching a bell relaunches it. A "loose" trigger either ends the run
 * or, at 250 points or fewer, restores the bells, zeroes the score and allows a new start jump.
 * Ending the run hides the game panel and passes the score to the score panel. Going home fades
 * out once and then loads "level".
 */
using UnityEngine;
using System.Collections;

public class BellGameScript : UnityEngine.MonoBehaviour
{
public Transform myCamera;

public float speed_move = 10;
public float starting_force = 400f;
public float gravity = 9f;
public PanelScoreScript panel_score;
public BellPanelGameScript panel_game;

Rigidbody my_rigidbody;
Transform my_transform;
Animator kitten_animator;
public BellGenerateBellScript firstBellGenerate;

KittenCustomizeScript myCusto;
GameSettingsScript settings;

bool can_jump_start = true;

public FadingScript fadingScript;

bool loadGame;
    void Awake()
    {
        kitten_animator = GetComponent<Animator>();
        // Physics.gravity is global, so this slows the fall of every rigidbody in the scene, not
        // only the kitten's.
        Physics.gravity = new Vector3(0,-5,0);
        settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
        myCusto = GetComponent<KittenCustomizeScript>();
        myCusto.reference = settings.last_kitten_reference;
        
    }
    void Start()
    {
        my_rigidbody = GetComponent<Rigidbody>();
        my_transform = transform;
        
    }
    public PanelInAppScript panelInApp;

    void Update ()
    {
        if(can_jump_start){
            if(Input.GetButtonDown("Fire1")){
                // Taps that land on the interface layer, such as buttons, return true here and do
                // not launch the kitten.
                if(!CameraInterfaceScript.raycast_touch_interface()){
                    can_jump_start = false;
                    my_rigidbody.AddForce(Vector3.up*starting_force);
                    kitten_animator.SetBool("jump",true);
                }
            }
        }
        if(Input.GetKey (KeyCode.LeftArrow)){
            
            my_transform.position+=Vector3.left*speed_move*Time.deltaTime;
             my_transform.rotation = Quaternion.Euler(new Vector3(0,-90f,0));
        }
        if(Input.GetKey (KeyCode.RightArrow)){
            my_transform.position-=Vector3.left*speed_move*Time.deltaTime;
             my_transform.rotation = Quaternion.Euler(new Vector3(0,90f,0));
        }
        
        if(!can_jump_start){
            // Leaving past ±7.2 puts the kitten at ∓7.1, just inside the opposite edge, so the
            // next frame does not wrap it straight back.
            if(my_transform.position.x < -7.2f){
                my_transform.position = new Vector3(7.1f, my_transform.position.y, my_transform.position.z);
            }else if(my_transform.position.x > 7.2f){
                my_transform.position = new Vector3(-7.1f, my_transform.position.y, my_transform.position.z);
            }
            Vector3 dir = Vector3.zero;
            dir.x = -Input.acceleration.x;
            dir.z = Input.acceleration.x;
            // Clamping the tilt vector's length to 1 keeps tilt speed at or below speed_move.
            if(dir.sqrMagnitude >1){
                dir.Normalize();
            }
            
            float diff_y = my_transform.position.y -myCamera.position.y;
            // call_end only acts while the game panel is active, so calling it again on later
            // frames does nothing more.
            if(diff_y < -5){
                call_end();
            }
            if(dir.z > 0.1f){
                my_transform.rotation = Quaternion.Euler(new Vector3(0,90f,0));
            }else if(dir.z < -0.1f){
                my_transform.rotation = Quaternion.Euler(new Vector3(0,-90f,0));
            }
            // With speed 10 and a tilt of 0.5, the kitten moves 5 units per second toward +x.
            // Facing changes only beyond the 0.1 dead zone, but any tilt moves it.
            my_transform.position -= Vector3.left*speed_move*Time.deltaTime * dir.z;
        }
        if(Input.GetKey (KeyCode.Escape)){
            go_home();
        }
    }
    public void reset_game(){
        if(settings.emerald >= 2){
            settings.emerald -=2;
            Application.LoadLevel("jump_snow");
        }else{
            panelInApp.Toggle();
        }
    }
    public void go_home(){
        // loadGame stops a second fade, for example while Escape is held and go_home runs every
        // frame.
        if(!loadGame){
             StartCoroutine(go_home_cour());
        }
    
  }

  IEnumerator go_home_cour(){
      loadGame = true;
      float delay = fadingScript.BeginFade(1);
      yield return new WaitForSeconds(delay);
      Application.LoadLevel("level");
  }

    void OnTriggerEnter(Collider other){
        // Triggers are ignored until the start jump has been used.
        if(other.name == "loose" && can_jump_start == false){
             if(panel_game.get_score() > 250){
                 call_end();
            }else{
                 firstBellGenerate.show_all();
                panel_game.set_score(0);
                transform.position = new Vector3(0, -2, -3);
                kitten_animator.SetBool("jump",false);
                StartCoroutine(late_allow_jump());
            }
        }

        if(other.tag == "bell"){
            kitten_animator.Play("jump_start");
            // Zeroing velocity first makes every bounce start at the same speed, however fast the
            // kitten was falling.
            my_rigidbody.velocity = Vector3.zero;
            my_rigidbody.AddForce(Vector3.up*starting_force);
        }
    }

IEnumerator late_allow_jump(){
    yield return new WaitForSeconds(0.2f);
    can_jump_start = true;
}

    void call_end(){
        if(panel_game.gameObject.activeSelf){
             NGUITools.SetActive(panel_game.gameObject, false);
            if(panel_game.my_nbr_score >= 10000){
                TaskScript.valid_task(TaskScript.list_task.bells_dream_10000);
            }
                // Integer division gives the second value: for example, 1000 points gives 8.
                panel_score.aff(panel_game.my_nbr_score, panel_game.my_nbr_score/125);
            

        }
    }
}
