/*
 * Counts water particles that hit objects on layer 15 and changes the kitten's stats on each hit.
 * From 70 hits on, the stars play and a shine flag is stored for the kitten's reference. Once no
 * soap remains, a single shake runs along with its rewards.
 */
using UnityEngine;
using System.Collections;

public class WaterParticlesScript : MonoBehaviour {

	public ParticleSystem star;
	public ParticleSystem star_head;
	public int count;
	public Animator kitten_animator;
	public KittenCustomizeScript kitten_custo;
	public KittenStatsScript kittenStats;

	public TweenPosition tween_clean;

	private bool shake;

	void Start () {
	}
	

	void Update () {

		// Runs on every frame the stars are stopped, so they restart and the flag is written
		// again.
		if (count >= 70 && !star.isPlaying) {
			star.Play ();
			star_head.Play ();
			PlayerPrefs.SetInt ("shine" + kitten_custo.reference, 1);
		}

		if (count >= 70 && !shake && SoapScript.count == 0) {
			// Never reset here, so the shake happens only once per component.
			shake = true;

			kittenStats.take_new_reference ();

			kitten_animator.CrossFade ("shake", 0.3f);
			kitten_animator.SetBool ("shake", true);

			HFScript.valid_hf (HFScript.list_hf.go_shower);
			TaskScript.valid_task (TaskScript.list_task.use_all_soap);

			tween_clean.PlayForward ();

			StartCoroutine ("stop_shake");

            // Random.Range with ints excludes 100, so only 91 to 99 pass, a 9% chance.
            if(Random.Range(0, 100) > 90)
            {
                EmeraldGiftScript.Create_emerald(new Vector3(0, 0.2f, -7.5f));
            }
		}
	}

	IEnumerator stop_shake(){
		yield return new WaitForSeconds (1f);
		kitten_animator.SetBool ("shake", false);

	}

	public void Select_kitten() {
		kittenStats.take_new_reference ();
	}

	void OnParticleCollision(GameObject other) {

		if (other.layer == 15) { //cat

			kittenStats.my_fur += 200;
			kittenStats.my_sleep -= 10;
			kittenStats.my_hunger -= 10;
			kittenStats.my_poop += 2;
			// A deactivated object takes no more collisions, so each one counts only once.
			other.SetActive (false);
			count++;
		}

	}
}
