/*
 * When an object tagged "kitten" enters this bell's trigger, the bell adds score on the shared
 * game panel, deactivates itself, and plays the shared "explode" particles and its sound at its
 * position.
 */
using UnityEngine;

public class BellScript : UnityEngine.MonoBehaviour
{
ParticleSystem explode;
public AudioClip clip;
BellPanelGameScript panel_game;
    void Awake(){
        explode = GameObject.Find("explode").GetComponent<ParticleSystem>();
	panel_game = GameObject.Find("Panel_game").GetComponent<BellPanelGameScript>();
    }
	void Start () {}
	void Update () {}

  public void OnTriggerEnter(Collider other) {

		if(other.tag == "kitten")
		{

		    panel_game.add_score();
            gameObject.SetActive(false);
            explode.transform.position = transform.position;
            explode.Play();
            AudioSource.PlayClipAtPoint(clip, transform.position);
		}
  }
}
