/*
 * A flickable food piece. Start shows the model for its kind, and OnEnable plays the entry tween.
 * While the piece is unused, a press must land on a layer-12 collider, not on the interface. Drag
 * points are then taken from layer 13. On release, a drag longer than 0.1 launches the piece and
 * updates the food game's count. Entering "bowl_eat" while still flying scores and hides it.
 * Hitting anything not tagged croquette makes it kinematic. OnDisable clears the tween and flags
 * so the piece can be reused.
 */
using UnityEngine;
using System.Collections;

public class CroquetteScript : UnityEngine.MonoBehaviour
{
public enum kind {triangle,circle,fish,gold_fish};
public AudioClip clip;

public AudioClip whoosh;
public kind typeOfCroquette;
public GameObject[] all_croquettes;
	bool startTouch;
	Vector3 startPos;
	Vector3 currPos;
	FoodGameScript foodGameScript;
	bool used;
	TweenPosition tweenPosition;
	Rigidbody my_rigidbody;
	public float strength = 100f;

	void Awake(){
		foodGameScript = GameObject.Find("MiniGames").GetComponent<FoodGameScript>();
		tweenPosition = GetComponent<TweenPosition>();
        my_rigidbody = GetComponent<Rigidbody>();
	}
	void Start () {
		if(typeOfCroquette == kind.triangle){
			
			// Indexes follow the enum order (triangle 0 to gold_fish 3), so all_croquettes needs
			// at least four entries.
			all_croquettes[0].gameObject.SetActive(true);
		}else if(typeOfCroquette == kind.circle){
			all_croquettes[1].gameObject.SetActive(true);
		}
		else if(typeOfCroquette == kind.fish){
			all_croquettes[2].gameObject.SetActive(true);
		}
		else if(typeOfCroquette == kind.gold_fish){
			all_croquettes[3].gameObject.SetActive(true);
		}
	}

	void OnEnable(){
		tweenPosition.PlayForward();
	}

	void OnDisable(){
		tweenPosition.ResetToBeginning();
		startTouch = false;
		used = false;
	}
	void Update () {
		if(!used){
			if(Input.GetButton("Fire1")){
				if(!startTouch){
					Start_touch(); 
				}else{
					Currend_touch();
					Debug.DrawLine(startPos, currPos,Color.yellow);
				}
			}
			if(Input.GetButtonUp("Fire1") && startTouch)
			{
				Vector3 dir = currPos - startPos;
				// Shorter drags only clear startTouch, so the next press starts over.
				if(dir.magnitude > 0.1f){
					used = true;
					AudioSource.PlayClipAtPoint(whoosh, Vector3.zero);
                    GetComponent<Rigidbody>().isKinematic = false;
                    // The direction is normalized, so drag length does not change the launch
                    // force, only its direction.
                    my_rigidbody.AddForce(dir.normalized * strength);
                    foodGameScript.Refresh_croquette_left();
				}
				startTouch = false;
			}
		}
	}

void OnTriggerEnter(Collider other){
    if(other.name == "bowl_eat"){
        // Non-kinematic means still in flight. After a collision the piece is kinematic and no
        // longer scores.
        if(!GetComponent<Rigidbody>().isKinematic){
            AudioSource.PlayClipAtPoint(clip, Vector3.zero);
            foodGameScript.Add_score();
            hide_object();
        }
    }
}


void OnCollisionEnter(Collision collision){
    if(collision.gameObject.tag != "croquette"){
    GetComponent<Rigidbody>().isKinematic = true;
    }
    }
	IEnumerator hide_item(){
		yield return new WaitForSeconds(2);
		hide_object();
	}

    void hide_object(){
        gameObject.SetActive(false);
        GetComponent<Rigidbody>().isKinematic = true;
    }

    void Start_touch(){
        RaycastHit hit;
        Ray touch = Camera.main.ScreenPointToRay(Input.mousePosition);
        if(!CameraInterfaceScript.raycast_touch_interface()){
        
        if(Physics.Raycast (touch, out hit, 200, 1 << 12))
        {
            startTouch = true;
        }
        }
        // The start point is set only on a press that hit layer 12. Until then, Update calls this
        // every frame while Fire1 is held.
        if(startTouch){
            if(Physics.Raycast (touch, out hit, 200, 1 << 13))
            {
                startPos = hit.point; 
            }
        }
    }
    void Currend_touch(){
RaycastHit hit;
        Ray touch = Camera.main.ScreenPointToRay(Input.mousePosition);
            if(!CameraInterfaceScript.raycast_touch_interface()){
            
            if(Physics.Raycast (touch, out hit, 200, 1 << 13))
            {
                currPos = hit.point; 
            }}
    }


}
