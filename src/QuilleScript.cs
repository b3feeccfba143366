/*
 * Pin-like object that reacts only once per activation, when hit directly or by another pin: it
 * plays a sound and a particle burst, may drop an emerald gift, reports its reference to the laser
 * game and hides its shadow and exclamation marker. Enabling resets its rotation and physics;
 * disabling rearms it for reuse.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class QuilleScript : MonoBehaviour 
{
	public GameObject shadow;
	public GameObject exclamation;
	public AudioClip[] tap;
	AudioSource myAudio;
	
	public LaserGameScript laser_game;
	public ParticleSystem particle_explode;
	
	Transform myTransform;
	
	public int reference;

	Quaternion default_rotation;
	bool touch_once;

#region Unity_Callback

	void Awake()
	{
		myTransform = transform;
		myAudio = GetComponent<AudioSource> ();
		default_rotation = transform.rotation;
	}
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	void OnEnable()
	{
		GetComponent<Rigidbody> ().useGravity = false;
		GetComponent<Rigidbody> ().isKinematic = true;
		transform.rotation = default_rotation;
		// Holds the body kinematic and without gravity for 0.1 seconds so it starts upright at
		// default_rotation before physics takes over.
		StartCoroutine (late_enable ());
	}

	IEnumerator late_enable()
	{
		yield return new WaitForSeconds (0.1f);

		GetComponent<Rigidbody> ().isKinematic = false;
		GetComponent<Rigidbody> ().useGravity = true;
	}

	void OnDisable()
	{
		shadow.SetActive (true);
		myTransform.rotation = default_rotation;
		touch_once = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void OnCollisionEnter (Collision collision) 
	{
		if (collision.transform.tag == "quille") 
		{
			// Passes the hit on to the other pin, so falling pins can knock each other over in a
			// chain.
			collision.gameObject.BroadcastMessage("touch");
		}
	}
#endregion
	
	// Quand la quille est touchée
	// Ou une autre quille tombe sur elle
	public void touch()
	{
		if (!touch_once)
		{
			// Range(0,100) returns 0 to 99, so only 96 to 99 pass: a 4 in 100 chance.
			if(UnityEngine.Random.Range(0,100)>95)
			{
				EmeraldGiftScript.Create_emerald(transform.position);
			}
			
			// Picks one of the first three clips, so tap must hold at least three.
			int random_index = UnityEngine.Random.Range (0,3);
			
			myAudio.clip = tap [random_index];
			myAudio.Play ();
			touch_once = true;
			
			particle_explode.transform.position = new Vector3(myTransform.position.x,0,myTransform.position.z);
			particle_explode.Play();
			laser_game.quille_touch(reference);
			shadow.SetActive (false);
			exclamation.SetActive (false);
		}
	}
}
