/*
 * Turns presses of the Fire1 button into swipes, taps and gold pickups. On press, a ray against
 * layer 8 records the start point. Each following frame, current_touch updates the end point and
 * also checks for gold objects on layer 22. A release within 0.5 s is classified as a swipe
 * direction or a tap and published through the static OnTouch event, with the result in
 * curr_touch. After a swipe, new swipes are locked out for 0.5 s.
 */
using UnityEngine;
using System.Collections;

public class HandleTouchScript : MonoBehaviour
{

	/// <summary>
	/// Subscribers get no arguments and read curr_touch when the event fires.
	/// </summary>
	public delegate void TouchAction();
	public enum all_touch{
		go_down,
		go_up,
		roll_right,
		roll_left,
		nothing
	};

	public static all_touch curr_touch;
	public static event TouchAction OnTouch;
	/// <summary>
	/// False for 0.5 s after a swipe, set back by available_move. A release in that window falls to
	/// the tap branch.
	/// </summary>
	private bool available=true;

    /// <summary>
    /// Last layer-8 hit point while dragging.
    /// </summary>
    public static Vector3 curr_coord;

    private GameSettingsScript settings;
    public ParticleSystem gold_particles;
    public AudioClip clip_gold;
    public GoldTextScript goldText;
    public int power_item=0;
    /// <summary>
    /// Gold paid per gold hit. The minigame sets it when it ends.
    /// </summary>
    public static int bonus_gold_game=0;

    void Awake()
    {
        settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
    }


	/// <summary>
	/// True from press until the next release.
	/// </summary>
	private bool new_touch=false;
	/// <summary>
	/// Becomes true once the drag spans at least 0.03 world units.
	/// </summary>
	private bool minimum_size=false;
	/// <summary>
	/// start_position at zero means no drag is tracked, which happens when the press did not hit
	/// layer 8. Assigning hit.point keeps only x and y.
	/// </summary>
	private Vector2 start_position=Vector2.zero,current_position=Vector2.zero;
    /// <summary>
    /// Real time since startup, so the 0.5 s limits ignore Time.timeScale.
    /// </summary>
    private float time_touch=0;
	void Update ()
	{
        handle_touch();
	}

	private void handle_touch(){
		if (Input.GetButtonDown("Fire1")) {
			start_touch ();
			new_touch=true;
            time_touch = Time.realtimeSinceStartup;
		}

		if(available && Input.GetButtonUp("Fire1") && new_touch && minimum_size && Time.realtimeSinceStartup - time_touch < 0.5f){
            new_touch = false;
            minimum_size = false;

            // Example: a drag of (0.1, 0.5) is go_up; (0.5, 0.1) fails both vertical tests and is
            // roll_right.
            Vector3 new_vector = current_position - start_position;

            start_position = Vector3.zero;
            current_position = Vector3.zero;

            // Up and down need a horizontal drift within ±0.3; the left and right checks follow,
            // so a diagonal with both components above 0.3 matches nothing and fires no OnTouch.
            if (new_vector.y > 0 && new_vector.x >= -0.3f && new_vector.x <= 0.3f && new_vector.y >= new_vector.x)
            {
                curr_touch = all_touch.go_up;
                available = false;
            }
            else if (new_vector.y < 0 && new_vector.x >= -0.3f && new_vector.x <= 0.3f && new_vector.y <= new_vector.x)
            {
                curr_touch = all_touch.go_down;
                available = false;
            }
            else if (new_vector.x > 0 && new_vector.y >= -0.3f && new_vector.y <= 0.3f)
            {
                curr_touch = all_touch.roll_right;
                available = false;
            }
            else if (new_vector.x < 0 && new_vector.y >= -0.3f && new_vector.y <= 0.3f)
            {
                curr_touch = all_touch.roll_left;
                available = false;
            }

            if (!available)
            {
                // Starts the 0.5 s lockout only when a direction matched.
                StartCoroutine(available_move());
            }
            

            if (OnTouch != null && !available)
            {
                OnTouch();
            }
			
		}
		else if(Input.GetButtonUp("Fire1")){
			// A short press released without a swipe, off the kitten (layer 9, where it is a hit), is a tap.
			RaycastHit hit;
			if(new_touch && !minimum_size && Time.realtimeSinceStartup - time_touch < 0.5f && !Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 200f, 1 << 9)){
				curr_touch = all_touch.nothing;
				if (OnTouch != null)
					OnTouch();
			}
			new_touch=false;
			minimum_size=false;

            start_position = Vector3.zero;
            current_position = Vector3.zero;
		}

		// Tracking continues only while a drag started on layer 8.
		if(start_position!=Vector2.zero){
			current_touch();
		}
	}

	IEnumerator available_move(){
		yield return new WaitForSeconds(0.5f);
		available=true;
	}


	
	/// <summary>
	/// Nothing is recorded when CameraInterfaceScript.raycast_touch_interface() is true, or when no
	/// layer-8 collider lies within 200 units.
	/// </summary>
	private void start_touch(){
		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				
		if (!CameraInterfaceScript.raycast_touch_interface() && Physics.Raycast(ray, out hit, 200f,1 << 8)) {
			
			start_position=hit.point;
		}		
	}
	

	
	private void current_touch(){
		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if (!CameraInterfaceScript.raycast_touch_interface() && Physics.Raycast(ray, out hit, 200f,1<<8)) {
            
			current_position=hit.point;
            if ((current_position - start_position).magnitude >= 0.03f)
            {
                minimum_size = true;
            }

            curr_coord = hit.point;
        }

        //rainure
        if (!CameraInterfaceScript.raycast_touch_interface() && Physics.Raycast(ray, out hit, 200f, 1 << 22) && hit.transform.tag=="gold")
        {
            // Random.Range(0, 100) gives 0 to 99, so only 91 to 99 pass: 9 chances in 100 to
            // create an emerald.
            if (Random.Range(0, 100) > 90)
            {
                EmeraldGiftScript.Create_emerald(new Vector3(1.2f, -0.5f, -6));
            }

            Transform transHit=hit.transform;
            
            
            // The gold object is hidden and moved to a fixed spot, so it cannot be collected again
            // until something reactivates it.
            transHit.gameObject.SetActive(false);
            transHit.position = new Vector3(1.3f, 3f, -6f);
            goldText.gameObject.SetActive(true);

            int count = bonus_gold_game;
            if (power_item == 0)
                count = bonus_gold_game;

            gold_particles.Play();
            goldText.play_animation();
            goldText.text_mesh("" + count);
            
            
            AudioSource.PlayClipAtPoint(clip_gold, Vector3.zero);
            // The amount shown and credited is bonus_gold_game.
            settings.gold += count;
        }
	}

}
