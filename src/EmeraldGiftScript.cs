/*
 * Controls a single emerald pickup through static fields, so Create_emerald acts on whichever
 * instance ran Awake last. It places the pickup and pushes it sideways, unless one is already on
 * screen. Each tap raycasts against layer 22. A hit on the tagged emerald hides it, plays the
 * effects, adds one emerald and calls ResetPos after one second, which parks it and clears
 * onScreen.
 */
using UnityEngine;

public class EmeraldGiftScript : MonoBehaviour {

	public bool touch;
	public GoldTextScript goldtext;
	public ParticleSystem particles;
	public ParticleSystem particles_shining;
	public GameObject obj;
	public AudioClip clip;
	GameSettingsScript settings;
	static Transform myTransform;
	static Rigidbody myRigidbody;
	static bool onScreen = false;

	void Awake () {
		settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
		myTransform = transform;
		myRigidbody = GetComponent<Rigidbody>();
	}

	void OnEnable () {
	}

	void Start () {
		onScreen = false;
	}
	
	void Update () {
		if (Input.GetButtonDown("Fire1")) {
			Tap();
		}
	}

	public static void Create_emerald (Vector3 pos_emerald) {
		if (!onScreen) {
			myTransform.position = pos_emerald;
			int rand = 0;
			// Range(0,10) gives 0 to 9, so values 0 to 4 push left and 5 to 9 push right, each
			// with even odds.
			if (Random.Range(0,10) < 5) {
				rand = -1;
			} else {
				rand = 1;
			}
			myRigidbody.AddForce(rand * 100, 250, 0);
			onScreen = true;
		}
	}

	public void Tap () {
		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition); 
		// The mask 1 << 22 limits the ray to layer 22 within 200 units. Taps that hit the
		// interface are ignored.
		if (!CameraInterfaceScript.raycast_touch_interface() && Physics.Raycast (ray, out hit, 200f, 1 << 22)) { 
	  		// touch blocks a second collection until ResetPos clears it.
	  		if (hit.transform.tag == "emerald_gift" && !touch) {
	  			obj.SetActive(false);
				touch = true;
				particles.Play();
				goldtext.gameObject.SetActive(true);
				goldtext.play_animation();
				particles_shining.Stop();
				AudioSource.PlayClipAtPoint(clip, Vector3.zero, 0.8f);
				settings.emerald += 1;
				Invoke("ResetPos", 1f);
	  		}
	  	}
	}

	public void ResetPos () {
		transform.position = new Vector3(-9,0,-17);
		obj.SetActive(true);
		touch = false;
		goldtext.gameObject.SetActive(false);
		particles_shining.Play();
		onScreen = false;
	}
}
