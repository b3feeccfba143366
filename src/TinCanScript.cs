/*
 * A can held still for 0.1 seconds each time it is enabled, then dropped under physics; its first
 * hit on a "ground" object plays particles and sound, may spawn an emerald, then after 0.7 seconds
 * tells levelWoolscript and deactivates itself.
 */
using UnityEngine;
using System.Collections;

public class TinCanScript : MonoBehaviour
{

	public ParticleSystem particles;
	public LevelWoolScript levelWoolscript;

	private bool once;
	private GameObject myGameobject;
	private AudioSource myAudio;

	void Awake(){
		myGameobject = this.gameObject;
		myAudio = GetComponent<AudioSource> ();
	}

	void Start()
	{
		
	}

	void OnEnable(){
		GetComponent<Renderer> ().enabled = true;			
		GetComponent<Rigidbody> ().useGravity = false;
		GetComponent<Rigidbody> ().isKinematic = true;
		StartCoroutine(late_enable());
	}

	IEnumerator late_enable(){
		yield return new WaitForSeconds (0.1f);
		GetComponent<Rigidbody> ().isKinematic = false;
		GetComponent<Rigidbody> ().useGravity = true;
	}

	/// <summary>
	/// Clearing once here lets the same object be reactivated through Active and land again.
	/// </summary>
	void OnDisable(){
		once = false;
	}

	public void Active(){
		myGameobject.SetActive (true);
	}
	void Update()
	{

	}

	void OnCollisionEnter(Collision collision)
	{
		if (collision.transform.tag == "ground" && !once) {
			once = true;
			particles.Play ();
			StartCoroutine(destroy());
			Play_sound ();
			// The int overload gives 0 to 99, so only 96 to 99 pass, a 4 in 100 chance.
			if (Random.Range (0, 100) > 95) {
				EmeraldGiftScript.Create_emerald (this.transform.position);
			}
		}

	}

	void Play_sound(){
		myAudio.Play ();
	}

	IEnumerator destroy(){
		GetComponent<Renderer> ().enabled = false;
		yield return new WaitForSeconds (0.7f);
		levelWoolscript.Remove_tin ();
		myGameobject.SetActive (false);
	}
}
