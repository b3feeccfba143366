/*
 * Drives a coloured dot that falls down the screen. Awake saves the starting position before the
 * first OnEnable runs. OnEnable sets the colour and starting x from curr_color and starts the
 * fall, and Update moves the dot down by speed each frame. When FixedUpdate sees it reach y -99
 * while still moving, it plays the fail sound, reports Missed, shows a cross and hides the dot 0.5
 * s later. OnDisable then restores the saved position and the paw sprite.
 */
using UnityEngine;
using System.Collections;

public class DotScript : MonoBehaviour {

	public UISprite sprite;
	public enum color_sprite {blue, yellow, red, black};
	public color_sprite curr_color; 
	public Color[] all_color;
	public AudioClip audio_fail;
	public GriffoirGameScript griffoirGameScript;
	Transform myTransform;
	Vector3 save_pos;
	public float speed = 100;
	public bool move = true;


	void Awake () {
		save_pos = transform.position;
		myTransform = transform;
	}

	void Start () {
		
	}

	public void OnEnable () {
		define_dot();
		move = true;
	}

	public void OnDisable () {
		// This restores the world position saved in Awake. For blue, yellow and red, the next
		// OnEnable overrides it with a fixed local position; black keeps it.
		myTransform.position = save_pos;
		sprite.spriteName = "paw";
	}

	void define_dot () {
		if (curr_color == color_sprite.blue) {
			sprite.color = all_color[0];
			transform.localPosition = new Vector3(108,333,0);
		} 
		if (curr_color == color_sprite.yellow) {
			sprite.color = all_color[1];
			transform.localPosition = new Vector3(208,333,0);
		}
		if (curr_color == color_sprite.red) {
			sprite.color = all_color[2];
			transform.localPosition = new Vector3(308,333,0);
		}
	}

	public void miss () {
		curr_color = color_sprite.black;
		sprite.color = Color.black;
		// Speed goes from the default 100 to 800 units per second, so the dot falls eight times
		// faster.
		speed = 800f;
	}
	void Update () {
		if (move) {
			myTransform.localPosition += Vector3.down * Time.deltaTime * speed;
		}
	}

	void FixedUpdate () {
		if (myTransform.localPosition.y <= -99 && move) {
			AudioSource.PlayClipAtPoint(audio_fail, Vector3.zero);
			griffoirGameScript.Missed();
			// Clearing move both stops Update and keeps this block from running again on later
			// physics steps.
			move = false;
			sprite.spriteName = "cross_game";
			sprite.color = all_color[2];
			StartCoroutine("late_hide");
		}
	}

	IEnumerator late_hide () {
		yield return new WaitForSeconds(0.5f);
		gameObject.SetActive(false);
	}

}
