/*
 * Flies a star toward the to transform with position and rotation tweens once activate() is
 * called. Arrive runs when the star passes x -27.6 or after 4 s, whichever comes first, and it
 * acts only once per enable. Arrive then pulses a button's scale, plays a sound and disables the
 * star. OnDisable stops the tweens and puts the star back at the pose saved in Awake, so the star
 * can be enabled and flown again.
 */
using UnityEngine;

public class StarsScript : MonoBehaviour {

	public Transform to;
	public TweenScale tweenScaleButton;
	public ParticleSystem trail;
	public float speed=10;
	public AudioClip clip_poink;

	private bool _move;
	private TweenTransform _tweenPosition;
	private TweenRotation _tweenRotation;

	private Vector3 defaultPos;
	private Quaternion defaultRotation;

	private bool isArrive=false;
	// Use this for initialization
	void Awake () {
		_tweenRotation=GetComponent<TweenRotation>();
		_tweenPosition=GetComponent<TweenTransform>();
		_tweenPosition.to=to;

		// The starting pose is saved here because OnDisable restores it after every flight.
		defaultPos=transform.position;
		defaultRotation=transform.rotation;
	}
	
	// Start is called just before any of the Update methods is called the first time.
	void Start () {
	
	}

	void OnEnable(){
	
		// Clearing the flag lets Arrive act again on the next flight.
		isArrive=false;
	}
	
	void OnDisable(){
		_move=false;
		trail.Stop();
		_tweenPosition.enabled=false;
		_tweenRotation.enabled=false;

		_tweenPosition.ResetToBeginning();
		_tweenRotation.ResetToBeginning();

		transform.position=defaultPos;
		transform.rotation=defaultRotation;
	}
	
	// Update is called once per frame
	void Update () {

		if(_move == true)
		{

			// This is checked every frame while the star moves, with Arrive guarding against a
			// second run.
			if(transform.position.x > -27.6f)
			{	
				Arrive();
			}
		}

	}


	public void activate()
	{
		_move = true;
		trail.Play();

		_tweenPosition.PlayForward();
		_tweenRotation.PlayForward();

		// Cancelling first keeps repeated activate calls from stacking several timed Arrive calls.
		CancelInvoke("Arrive");
		Invoke("Arrive",4f);
	}

	public void Arrive()
	{

	
		if(!isArrive)
		{
		isArrive=true;

		tweenScaleButton.ResetToBeginning();
		tweenScaleButton.PlayForward();
		AudioSource.PlayClipAtPoint(clip_poink,Vector3.zero);
		gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Disables the star without the button pulse or sound, and OnDisable still resets its pose.
	/// </summary>
	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
