/*
 * Turns a mouse or touch drag over layer 8 into one kitten command: jump, down, right or left. The
 * swipe fires on release, or sooner once the drag reaches 0.4 units, but only if it moved at least
 * 0.03.
 */
using UnityEngine;

public class RunFingerScript : MonoBehaviour 
{
	public RunKittenScript kitten;
	
	Vector2 start_position;
	Vector2 current_position;
	bool ready;
	bool new_touch;
	bool minimum_size;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetButtonDown("Fire1")) 
		{
			start_touch();
			new_touch = true;
		}

		// ready lets a long drag resolve while the button is still held. Clearing all the flags
		// and both points makes one drag give only one command.
		if(Input.GetButtonUp("Fire1") || ready) 
		{
			if(new_touch && minimum_size)
			{
				ready = false;
				new_touch = false;
				minimum_size = false;

				Vector3 delta = (Vector3)current_position - (Vector3)start_position;
				start_position = Vector3.zero;
				current_position = Vector3.zero;

				// A drag counts as vertical only if its sideways part stays within 0.3. For
				// example, delta (0.1, 0.5) jumps, while (0.5, 0.1) fails this test and goes
				// right.
				if(delta.y > 0 && delta.x >= -0.3f && delta.x <= 0.3f && (delta.y >= delta.x)) 
				{
					kitten.jump();
				}
				
				else if(delta.y < 0  && delta.x >= -0.3f && delta.x <= 0.3f && (delta.y <= delta.x))  
				{
					kitten.down();
				}
				
				else if(delta.x > 0 && delta.y >= -0.3f && delta.y <= 0.3f )  
				{
					kitten.go_right();
				}
				
				else if(delta.x < 0 && delta.y >= -0.3f && delta.y <= 0.3f )  
				{
					kitten.go_left();
				}
			}
		}
		
		// start_position stays zero when the press missed the layer, so no drag is tracked.
		if(start_position != Vector2.zero)
		{
			current_touch();
		}
	}
	
	void start_touch()
	{
		Ray myRay = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit myHit;
		if (Physics.Raycast(myRay, out myHit,200,1 << 8))
		{   
			start_position = myHit.point;
		}
	}

	void current_touch()
	{
		Ray myRay = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit myHit;
		if (Physics.Raycast(myRay, out myHit,200,1 << 8))
		{   
			current_position = myHit.point;

			Vector3 delta = (Vector3)current_position - (Vector3)start_position;
			if(delta.magnitude >= 0.4f)
			{
				ready = true;
			}

			if(delta.magnitude >= 0.03f)
			{
				minimum_size = true;
			}
		}
	}

}
