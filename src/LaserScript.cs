/*
 * Drives the laser pointer. It aims from touch coordinates, draws a 25-unit beam, and raycasts
 * against one layer to place the dot and pass the hit point to the kitten; a press starts the
 * kitten's chase. The object deactivates itself in Start, and the ready flag makes that first
 * OnDisable only arm later enables and disables. Each later enable picks a look from the active
 * laser item and hides the bottom menu, while disable_script ends the round and brings the menu
 * back.
 */
using UnityEngine;
using System.Collections;

public class LaserScript : MonoBehaviour 
{
	public CameraFollowScript cameraFollow;
	public Transform laser_point;
	public GameObject tweenMenuBot;
	public ProgressBarScript progressBarScript;
	public Material[]all_materials;
	public Renderer myRenderer;
	public GameObject laser_standard;
	public GameObject laser_ball;
	public LaserGameScript laserGameScript;
	
	private LineRenderer laser_line;
	private Vector3 _vectorReference;
	private KittenControllerScript kitten_script;
	private bool game_start;
	private bool ready;
	private GameSettingsScript settings;
	
	public float duration = 20.0f;
	public bool available = true;
	
	//-------------------------------------------------
	 void Awake()
	{
		settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
		laser_line = GetComponent<LineRenderer>();
		// Touch point that maps to the base aim; Update measures touch offsets from it.
		_vectorReference = new Vector3(3.0f, 0.4f, -8.8f);
	}
	 
	//-------------------------------------------------
	void Start ()
	{ 
		// Startup order: Awake, then OnEnable, which is skipped because ready is false. This
		// deactivation then runs OnDisable, which sets ready without showing the menu.
		gameObject.SetActive(false);
	}
	 
	//-------------------------------------------------
	void OnEnable()
	{
		if(ready)
		{
			laser_point.gameObject.SetActive(true);

			// Five laser items put a material from all_materials on the standard beam; the ball
			// item shows laser_ball instead.
			if(settings.get_item_active(GameSettingsScript.items.laser) == (int)GameSettingsScript.items.laser_white)
			{	
				myRenderer.material = all_materials[0];
				laser_standard.SetActive(true);
			}
			else if(settings.get_item_active(GameSettingsScript.items.laser) == (int)GameSettingsScript.items.laser_blue)
			{
				myRenderer.material = all_materials[1];
				laser_standard.SetActive(true);
			}
			else if(settings.get_item_active(GameSettingsScript.items.laser) == (int)GameSettingsScript.items.laser_red)
			{
				myRenderer.material = all_materials[2];
				laser_standard.SetActive(true);
			}
			else if(settings.get_item_active(GameSettingsScript.items.laser) == (int)GameSettingsScript.items.laser_colorful)
			{
				myRenderer.material = all_materials[3];
				laser_standard.SetActive(true);
			}
			else if(settings.get_item_active(GameSettingsScript.items.laser) == (int)GameSettingsScript.items.laser_rosy)
			{
				myRenderer.material = all_materials[4];
				laser_standard.SetActive(true);
			}
			else if(settings.get_item_active(GameSettingsScript.items.laser) == (int)GameSettingsScript.items.laser_ball)
			{
				laser_ball.SetActive(true);
			}
				
			available = true;
			// A zero coordinate means no aim input, so the laser keeps its rotation until the next
			// touch.
			HandleTouchScript.curr_coord = Vector3.zero;
			tweenMenuBot.SetActive(false);
		}
		
	}
	
	//-------------------------------------------------
	void OnDisable()
	{
		if(ready)
			tweenMenuBot.SetActive(true);
		ready = true;
	}
	
	//-------------------------------------------------
	void Update () 
	{
		Vector3 point_target = transform.position + transform.forward * 25;
		
		if(Input.GetButtonDown("Fire1"))
		{
			if(kitten_script)
			{
				cameraFollow.target = kitten_script.head_kitten;
			
			}
			
			// After a 0.2 s delay, late_play starts the kitten only if no start happened meanwhile
			// and the round is still playing.
			if(game_start == false)
			{
				StartCoroutine(late_play());
			}
			
		}	
		
		//Aiming the laser
		if(HandleTouchScript.curr_coord != Vector3.zero)
		{
			Vector3 result = _vectorReference - HandleTouchScript.curr_coord;
			
			// Offsets become angles: pitch is -60 per unit of y plus 18, and yaw is 80 per unit of
			// x. Touching the reference point gives pitch 18 and yaw 0; a touch 0.5 below it in x
			// gives result.x 0.5 and yaw 40.
			transform.rotation = Quaternion.Euler(result.y * -1 * 60 + 18, result.x * 80, 0);
		}
		
		
		laser_line.SetPosition(0, transform.position);
		laser_line.SetPosition(1, point_target);
		RaycastHit rayhit;
		
		Ray rayon = new Ray();
		rayon.origin = transform.position;
		//Setting the destination of our ray
		Vector3 direction_vector = point_target - transform.position;
		
		//Since we need a normalized vector, we need to calculate the magnitude of the vector
		float magnitude = direction_vector.magnitude; 
		
		//Setting the rayon direction
		rayon.direction = direction_vector / magnitude;
		
		// The ray reaches 200 units but only hits colliders on layer 19 (mask 1 << 19); its
		// direction is the beam vector divided by its length of 25.
		if(Physics.Raycast(rayon, out rayhit, 200, 1 << 19))
		{
			Debug.Log("Ok");
			kitten_script.update_pos_laser(rayhit.point);
			Debug.DrawLine(rayon.origin, rayhit.point, Color.red);
			// Raised 0.02 on y so the dot sits just above the hit surface.
			Vector3 point = rayhit.point + new Vector3(0, 0.02f, 0);
			laser_point.position = point;
		}
		else
		{
			Debug.Log(" ??????? ");
			
		}
	}
	
	//-------------------------------------------------
	IEnumerator late_play()
	{
		yield return new WaitForSeconds(0.2f);

		if(game_start == false && laserGameScript.isPlaying)
		{
			game_start = true;
			kitten_script.go_play_laser();
		}
	}
	
	//-------------------------------------------------
	public void define_kitten(KittenControllerScript kitten_s)
	{
		kitten_script = kitten_s;
	}
	
	//-------------------------------------------------
	public void disable_script()
	{
		// Hands the camera back to follow mode and clears game_start, so the next round needs a
		// new press. The deactivation runs OnDisable, which shows the menu again.
		cameraFollow.follow = true;
		available = false;
		game_start = false;
		gameObject.SetActive(false);
	}

}
