/*
 * While the kitten animator has both high_five and master_on set, this plays a prompt particle
 * effect and waits for a click; a qualifying hit performs the high five once: it notifies the
 * kitten controller, plays the surprise animation, activates the gold bag, plays the sound and
 * runs a short clap effect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class HighFiveScript : MonoBehaviour {

    public Animator kitten_animator;
    public ParticleSystem particles;
    public ParticleSystem particles_clap;

    public GameObject prefab_gold;
    public KittenControllerScript kitten_script;
    GameObject bag_of_gold;
    ParticleSystem hearth_full;

    // Use this for initialization
    void Awake() {
        // Created once here; each high five reactivates this same instance.
        bag_of_gold = Instantiate(prefab_gold) as GameObject;

        // The heart effect is optional; without that object hearth_full stays null and the click
        // skips it.
        if (GameObject.Find("hearth_full_particles")) {
            hearth_full = GameObject.Find("hearth_full_particles").GetComponent<ParticleSystem>();
        }
    }

    void Start() {

    }

    // Update is called once per frame
    void Update() {

        if (kitten_animator.GetBool("high_five") == true && kitten_animator.GetBool("master_on") == true) {
            if (particles.isPlaying == false) {
                particles.Play();
            }

            if (Input.GetButtonDown("Fire1")) {

                RaycastHit hit; Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

                // The mask 1 << 21 limits the ray to layer 21 within 200 units, and clicks that
                // the interface raycast reports are ignored.
                if (CameraInterfaceScript.raycast_touch_interface() == false && Physics.Raycast(ray, out hit, 200, 1 << 21)) {
                    if (hearth_full != null) {
                        hearth_full.Play();
                    }
                    kitten_script.kitten_high_five();
                    // Clearing high_five makes the outer condition false, so further clicks do
                    // nothing until the flag is set again.
                    kitten_animator.SetBool("high_five", false);
                    kitten_animator.CrossFade("surprise", 0.3f);
                    bag_of_gold.SetActive(true);
                    GetComponent<AudioSource>().Play();
                    particles.Stop();
                    particles_clap.Play();
                    // The clap effect runs for 0.5 seconds before the coroutine below stops it.
                    StartCoroutine("stop_clap_particles");

                }

            }

        }


    }

    public void stop_high_five() {
        particles_clap.Stop();
    }

    IEnumerator stop_clap_particles() {
        yield return new WaitForSeconds(0.5f);
        particles_clap.Stop();

    }
}
