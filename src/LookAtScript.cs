/*
 * Turns this object smoothly toward a world point while active, by default the main camera's
 * position. When inactive, it eases its local rotation back to the pose captured in Start. It runs
 * in LateUpdate so it acts after other scripts' Update moves.
 */
using UnityEngine;

public class LookAtScript : MonoBehaviour 
{
	public float damping;
	public bool active;
	public Vector3 target;
	public Transform cam_transform;
	private Quaternion default_pos;
	
	void Awake()
	{
		cam_transform = Camera.main.transform;
		target = cam_transform.position;
	}
	
	//--------------------------------------------------
	void Start () 
	{
		default_pos = transform.localRotation;
	}
	
	//--------------------------------------------------
	void Update () 
	{
		
	}
	
	//--------------------------------------------------
	void LateUpdate() 
	{
		if(active == true)
		{
			Quaternion rotation = Quaternion.LookRotation(target-transform.position);	
			// Slerp clamps its factor; with damping 5 at 60 fps, each frame covers about a twelfth
			// of the remaining turn.
			transform.rotation   = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
		}
		else
		{
			if(transform.localRotation != default_pos)
			{
				transform.localRotation = Quaternion.Slerp(transform.localRotation, default_pos, Time.deltaTime * damping);
			}
		}
		
	}
	
	//--------------------------------------------------
	public void idle_pos()
	{
		active = false;
	}
	
	//--------------------------------------------------
	public void reset()
	{
		// target holds a copy of the position, so after the camera moves it has to be read again
		// here.
		target = cam_transform.position;
	}
	
}
