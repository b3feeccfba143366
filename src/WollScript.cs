/*
 * Turns a press-and-drag gesture into a hit on this ball. A press records where the ray meets
 * layer 8, and each later frame casts again until the ray reaches this object's own collider. The
 * next FixedUpdate then pushes the ball along the drag. Each hit adds a point. Touching the object
 * named "bot" resets the score, and costs a life only when the score was above 3; the third lost
 * life hides the game panel and hands the score to the score panel.
 */
using UnityEngine;
using System.Collections;

public class WollScript : MonoBehaviour {

	public GUIText text_debug;
	public UILabel label_score;
	public UILabel label_life;
	public PanelScoreScript panel_score;
	public GameObject panel_game_go;
	public UISprite sprite_tuto;

	private int score;
	private bool woll_was_touch;

	public float power =200f;
	public float max_velocity =8f;

	/// <summary>
	/// Vector3.zero in start_position means no drag is in progress; Update only tracks the pointer
	/// while it is non-zero.
	/// </summary>
	private Vector3 start_position, current_position;

	private int nbr_life = 3;

	void Awake() {

	}

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetButtonDown ("Fire1")) {
			start_touch();
		}

		if(Input.GetButtonUp ("Fire1")){
			// Releasing without a hit cancels the drag; after a hit, FixedUpdate clears it instead
			// once the force is applied.
			if(!woll_was_touch){
				start_position = Vector3.zero;
			}
		}

		if (start_position != Vector3.zero) {
			if(!woll_was_touch){
				current_touch();
			}
		}
	}

	/// <summary>
	/// The force is applied on a physics step rather than in Update; clearing the flag right after
	/// keeps one hit from pushing twice.
	/// </summary>
	void FixedUpdate(){
		if(woll_was_touch){
			woll_is_touch ();
			start_position = Vector3.zero;
			woll_was_touch = false;
		}
	}

	void start_touch(){
		LayerMask mask = (1<<8);
				RaycastHit hit;
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition );
				if ( Physics.Raycast (ray, out hit, 200f, mask)) {
				start_position = hit.point;
				}
	}

	void current_touch(){
		LayerMask mask = (1<<8);
		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition );
		if ( Physics.Raycast (ray, out hit, 200f, mask)) {
			if(hit.collider == GetComponent<Collider> ()) {
				instant_hide_tuto();

				score ++;
				update_score();
				woll_was_touch = true;
			}
			current_position = hit.point;
		}
	}
	
	void woll_is_touch(){
		Vector3 angular = transform.InverseTransformDirection(GetComponent<Rigidbody> ().velocity);

		if (GetComponent<Rigidbody> ().velocity.magnitude < max_velocity) {
						Vector3 position = (current_position - start_position);
			Debug.Log (position);

						// Shapes the drag vector: a drag under 0.1 upward becomes a small random
						// sideways push with y 0.2, a nearly vertical drag loses its x, and
						// otherwise x is capped to ±0.5.
						if (position.y < 0.1f) {
								position = new Vector3 (Random.Range (-0.1f, 0.1f), 0.2f, position.z);
						} else if (position.x < 0.1f && position.x > -0.1f) {
								position = new Vector3 (0f, position.y, position.z);
						} else if (position.x > 0.5f) {
								position = new Vector3 (0.5f, position.y, position.z);
						} else if (position.x < -0.5f) {
								position = new Vector3 (-0.5f, position.y, position.z);
						}

						// Strength grows with drag length: with power 200 and a drag of (0.3, 1,
						// 0), the magnitude is about 1.04, giving about 200 × 1.21 ≈ 242.
						GetComponent<Rigidbody > ().AddForceAtPosition (position.normalized * power * (1f + position.magnitude / 5f), transform.position);
						GetComponent<Rigidbody>().AddTorque(Vector3.Cross(angular,transform.position)*power);
				}

	}

	void OnCollisionEnter( Collision collide){

		if(collide.gameObject.name == "bot"){
			if(score > 3){
				nbr_life --;
				if(nbr_life == 0){
					NGUITools.SetActive(panel_game_go, false);
					panel_score.aff(score, score / 2);
				}
				update_life();
			}
			score = 0;
			update_score();
		}
	}

	private void update_score(){
		label_score.text = "Score : "+ score;
	}

	private void update_life(){
		label_life.text = "x" + nbr_life;
	}

	public void hide_tuto(){
		// Started by name so that instant_hide_tuto can stop it with StopCoroutine(string).
		StartCoroutine ("show_tuto");
	}

	void instant_hide_tuto(){
		StopCoroutine ("show_tuto");
		sprite_tuto.gameObject.SetActive (false);
	}

	IEnumerator show_tuto(){
		yield return new WaitForSeconds (0.3f);
		sprite_tuto.gameObject.SetActive (false);
		yield return new WaitForSeconds (2.0f);
		sprite_tuto.gameObject.SetActive (true);

		sprite_tuto.gameObject.GetComponent<TweenPosition>().ResetToBeginning();
		sprite_tuto.gameObject.GetComponent<TweenPosition>().PlayForward ();
	}
}
