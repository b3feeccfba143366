/*
 * In follow mode, the camera eases its rotation toward the target and lerps the field of view
 * toward 10 or 60 while zoomin or zoomout is set. Each flag clears near its end value (below 11,
 * above 59), because a lerp never quite reaches it. A pinch reported through PinchZoomScript
 * cancels both zooms. Out of follow mode, pinch zoom is switched off and the view eases back to 60
 * with a fixed 15° downward tilt. zoom_in uses speed 2.5; zoom_out uses 0.5.
 */
using UnityEngine;

public class CameraFollowScript : UnityEngine.MonoBehaviour
{
public Transform target;

public float damping = 6;

public bool zoomin;
public bool zoomout;
bool touch;

public bool follow = true;

public float zoomSpeed = 5;
float perspectiveZoomSpeed = 2;
	void Awake () {
	
	}
	void Start () {
	
	}
	void Update () {
	
	}
	public void unzoom(){
		GetComponent<Camera>().fieldOfView = 60;
	}
	/// <summary>
	/// LateUpdate runs after every Update, so the camera aims at the target's position for this
	/// frame.
	/// </summary>
	void LateUpdate(){
		if(follow){
			if(!PinchZoomScript.allowZoom){
				PinchZoomScript.allowZoom = true;
			}
			Quaternion lookOnTarget = Quaternion.LookRotation(target.position - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation,lookOnTarget,Time.deltaTime * damping);
			
			if(zoomin){
				GetComponent<Camera>().fieldOfView = Mathf.Lerp(GetComponent<Camera>().fieldOfView, 10, Time.deltaTime * zoomSpeed);;
				if(GetComponent<Camera>().fieldOfView < 11){
					zoomin = false;
				}
			}
			if(zoomout){
				GetComponent<Camera>().fieldOfView = Mathf.Lerp(GetComponent<Camera>().fieldOfView, 60, Time.deltaTime * zoomSpeed);;
				if(GetComponent<Camera>().fieldOfView > 59){
					zoomout = false;
				}
			}
			if(PinchZoomScript.interact){
				
				zoomin=false;
				zoomout=false;
				PinchZoomScript.interact = false;
			}
		}else{
			if(PinchZoomScript.allowZoom){
				PinchZoomScript.allowZoom = false;
			}
			if(GetComponent<Camera>().fieldOfView != 60){
				GetComponent<Camera>().fieldOfView = Mathf.Lerp(GetComponent<Camera>().fieldOfView, 60, perspectiveZoomSpeed * Time.deltaTime);
			}

			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(15,0,0),Time.deltaTime * damping);
		}
	}
public void zoom_in(){
	zoomSpeed = 2.5f;
	zoomin = true;
	zoomout = false;
}
public void zoom_out(){
	zoomSpeed =0.5f;
	zoomout = true;
	zoomin = false;
}

public void follow_sleep(){
	GetComponent<Camera>().fieldOfView = 10;;
}
}
