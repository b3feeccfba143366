/*
 * Lets the player pull a slot-machine lever by dragging. Holding Fire1 over the lever grabs it,
 * dragging turns it toward the pointer, and releasing lets it ease back to its starting rotation.
 * Pulling it far enough calls panelGame.Start_game.
 */
using UnityEngine;

public class LevierCasinoScript : MonoBehaviour 
{
	public PanelGameCasinoScript panelGame;
	public AudioClip[] sound;

	private bool touch;
	public float speed_replace = 100;
	private Quaternion default_rot;
	private Transform myTransform;
	//-------------------------------------------------------
	void Awake()
	{
		default_rot = transform.rotation;
		myTransform = transform;
	}
	
	//-------------------------------------------------------
	void Start () 
	{
	
	}
	
	//-------------------------------------------------------
	void Update () 
	{
		if(Input.GetButton("Fire1"))
		{
			if(touch == false)
			{
				touch_levier();
			}
			
			if(touch == true)
			{
				touch_screen();
				
				// rotation.z is the quaternion's z component, not an angle; Start_game is called
				// on each frame it stays below 0.15 while held.
				if(transform.rotation.z < 0.15f)
				{
					panelGame.Start_game();
				}
			}
			
		}
		
		if(Input.GetButtonUp("Fire1"))
		{
			touch = false;
		}
		
		if(touch == false)
		{
			// Quaternion.Lerp clamps its factor: with speed_replace 100 at 60 fps the factor is
			// about 1.7, so the lever snaps back in one frame.
			myTransform.rotation = Quaternion.Lerp(myTransform.rotation, default_rot, speed_replace * Time.deltaTime);
		}
	}
	
	//-------------------------------------------------------
	void touch_levier()
	{
		RaycastHit rayhit;
		
		Ray rayon = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		// Only colliders on layer 27 count as the lever.
		if(Physics.Raycast(rayon, out rayhit, 200, 1 << 27))
		{
			AudioSource.PlayClipAtPoint(sound[1], Vector3.zero);
			
			touch = true;
			AudioSource.PlayClipAtPoint(sound[0], Vector3.zero);
		}
		
	}
	
	//-------------------------------------------------------
	void touch_screen()
	{
		RaycastHit rayhit;
		Vector3 myPoint;
		
		Ray rayon = Camera.main.ScreenPointToRay(Input.mousePosition);
		
		if(Physics.Raycast(rayon, out rayhit, 200, 1 << 8))
		{
			Vector3 point_levier = myTransform.position;
			
			// Keeping the lever's own x makes LookAt turn it only within the y-z plane.
			myPoint = new Vector3(point_levier.x, rayhit.point.y, rayhit.point.z);
			Debug.DrawLine(myTransform.position, myPoint, Color.yellow);
			
			myTransform.LookAt(myPoint);
		}
	}
	
}
