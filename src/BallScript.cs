using UnityEngine;

/// <summary>
/// The wool game's ball. Slot 0 is given to the kitten, which chases and kicks it while the ball
/// is available. At the end of the round the game disables the ball and sets can_disable: a
/// disabled ball of an ended round is no longer available, which ends the kitten's play.
/// </summary>
public class BallScript : MonoBehaviour {

	public float force = 300f;
	public float force_top = 400f;
	public bool can_disable;

	private Rigidbody myRigidbody;
	private Vector3 startPosition;
	private KittenControllerScript kitten;

	// The round ends with the ball disabled first and can_disable set after, so both are read here.
	public bool available {
		get { return !(can_disable && !gameObject.activeSelf); }
	}

	void Awake(){
		myRigidbody = GetComponent<Rigidbody>();
		startPosition = transform.position;
	}

	void OnEnable(){
		// Each enable gives a fresh ball, back on its starting spot and still.
		transform.position = startPosition;
		myRigidbody.velocity = Vector3.zero;
	}

	public void Kitten_whool(KittenControllerScript k){
		kitten = k;
		can_disable = false;
		kitten.go_play_wool();
	}

	// A kick along the floor, the way the kitten faces.
	public void move(){
		Vector3 direction = kitten.transform.forward;
		direction.y = 0;
		myRigidbody.AddForce(direction.normalized * force);
	}

	// A kick upward.
	public void move_top(){
		myRigidbody.AddForce(Vector3.up * force_top);
	}
}
