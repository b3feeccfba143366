/*
 * A fortune-wheel panel: Go spends five stars, draws a weighted prize slot and sets the wheel
 * spinning, and after a random delay Update snaps the wheel to that slot's angle and starts
 * give_money, which pays the prize and clears the launch, stop and target flags. Buy turns
 * emeralds into stars, and go_back_home fades out before loading another scene.
 */
using UnityEngine;
using System.Collections;
public class PanelFortunScript : MonoBehaviour {
	public Transform wheel;
	public float smooth = 1f;
	public bool launch;
	public bool target;
	public ParticleSystem emerald;
	public TweenScale noStarsTween;
	public PanelInAppScript tweenInApp;
	public FadingScript fadingScript;

	/// <summary>
	/// Z rotation angle for each of the eight prize slots, indexed by pos.
	/// </summary>
	private Vector3[] all_result;
	private int random;
	private int pos;
	private GameSettingsScript settings;
	private bool stop;
	private int startwheel;
	private PanelManagerScript panelManager;
	private float speed = 10f;
	private int timeWheel = 60 * 60 * 23;
	private bool loading;

	void Awake () {
		all_result = new Vector3[8];
		all_result[0] = new Vector3 (0f, 0f, -65f);
		all_result[1] = new Vector3 (0f, 0f, -115f);
		all_result[2] = new Vector3 (0f, 0f, -155f);
		all_result[3] = new Vector3 (0f, 0f, 155f);
		all_result[4] = new Vector3 (0f, 0f, 115f);
		all_result[5] = new Vector3 (0f, 0f, 65f);
		all_result[6] = new Vector3 (0f, 0f, 22f);
		all_result[7] = new Vector3 (0f, 0f, -25f);

		if (GameObject.Find ("UI Root")) {
			panelManager = GameObject.Find ("UI Root").GetComponent<PanelManagerScript> ();
		}

		settings = GameObject.Find ("_GameSettings").GetComponent<GameSettingsScript> ();
	}

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

		if (launch) {
			if (!target) {
				if (!stop) {
					wheel.Rotate(new Vector3 (0f, 0f, -speed));
				}
			} else {
				// The rotation is reapplied every frame while target is set, including during
				// give_money's half-second wait.
				wheel.transform.rotation = Quaternion.Euler (all_result [pos]);
				if (!stop) {
					// The coroutine sets stop before its first yield, so it starts only once per
					// spin.
					StartCoroutine (give_money ());
				}
			}
		}
	}

	IEnumerator give_money(){
		stop = true;
		yield return new WaitForSeconds(0.5f);
		emerald.Play();
		Debug.Log (all_result [pos]);
		if (pos == 0) {
			settings.gold = settings.gold + 100;
		} else if (pos == 1) {
			settings.emerald = settings.emerald + 2;
		} else if (pos == 2) {
			settings.gold = settings.gold + 10;
		} else if (pos == 3) {
			settings.emerald = settings.emerald + 10;
		} else if (pos == 4) {
			settings.gold = settings.gold + 10;
		} else if (pos == 5) {
			settings.emerald = settings.emerald + 25;
		} else if (pos == 6) {
			settings.gold = settings.gold + 500;
		} else if (pos == 7) {
			settings.emerald = settings.emerald + 100;
		}
		launch = false;
		stop = false;
		target = false;
	}

	IEnumerator stop_wheel(){
		// The integer overload excludes the upper bound, so the wheel spins 2 to 5 whole seconds.
		yield return new WaitForSeconds(Random.Range(2, 6));
		target = true;
	}

	public void Go(){
		if (settings.star >= 5) {
			// A press during a spin or payout is ignored and costs nothing.
			if (!stop && !launch) {
				settings.star = settings.star - 5;
				stop = false;
				launch = true;
				target = false;
				StartCoroutine (stop_wheel ());
				// Out of 10000 draws, slot 2 gets 4450, slot 4 3400, slot 1 1000, slot 0 500, slot
				// 6 400, slots 3 and 5 100 each and slot 7 50; for example, 5520 gives slot 7.
				random = Random.Range (0, 10000);
				if (random < 500) {
					pos = 0;
				} else if (random < 1000) {
					pos = 1;
				} else if (random < 3000) {
					pos = 2;
				} else if (random < 3100) {
					pos = 3;
				} else if (random < 5000) {
					pos = 4;
				} else if (random < 5100) {
					pos = 5;
				} else if (random < 5500) {
					pos = 6;
				} else if (random < 5550) {
					pos = 7;
				} else if (random < 8000) {
					pos = 2;
				} else if (random < 8500) {
					pos = 1;
				} else {
					pos = 4;
				}
			}
		} else {
			Toggle();
		}
	}

	public void Toggle(){
		bool off = false;
		// A nonzero x scale is read as the panel already showing, so it plays in reverse to hide.
		if (noStarsTween.transform.localScale.x > 0) {
			off = true;
		}
		if (panelManager) {
			panelManager.CloseAll ();
		}
		if (off) {
			noStarsTween.PlayReverse();
		} else {
			noStarsTween.PlayForward();
		}
	}

	public void Buy(){
		if (settings.emerald >= 15) {
			settings.emerald = settings.emerald - 15;
			settings.star = settings.star + 50;
		} else {
			tweenInApp.Toggle();
		}
	}

	public void go_back_home(){
		// The loading flag blocks repeated presses from starting overlapping fades.
		if (!loading) {
			loading = true;
			StartCoroutine (launch_home ());
		}
	}

	IEnumerator launch_home(){
		float fadedelay = fadingScript.BeginFade (1);
		yield return new WaitForSeconds (fadedelay);
		Application.LoadLevel ("level");
	}
}
