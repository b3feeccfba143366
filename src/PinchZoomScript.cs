/*
 * Zooms the camera by changing its field of view, using a two-finger pinch or the mouse wheel. The
 * field of view is clamped to minField through maxField, and zoom works only while the static
 * allowZoom flag is set. Any zoom input sets the static interact flag to true.
 */
using UnityEngine;

public class PinchZoomScript : MonoBehaviour {

	public float perspectiveZoomSpeed 	= 	0.5f;        
	public float orthoZoomSpeed 		= 	0.5f; 

	public float minField				=	10;
	public float maxField				=	60;

	public static bool allowZoom;
	public static bool interact;

	void Update()
	{
		if(Input.touchCount == 2 && allowZoom)
		{

			Touch touchZero = Input.GetTouch(0);         
			Touch touchOne = Input.GetTouch(1);
			interact = true;


			Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;         
			Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
			
			float prevTouchDeltaMag;
			prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
			float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;


			// The value is positive when the fingers close. A gap shrinking from 200 to 180 pixels
			// adds 20 × 0.5 = 10 degrees, widening the view.
			float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;


			{
				GetComponent<Camera>().fieldOfView += deltaMagnitudeDiff * perspectiveZoomSpeed;
				GetComponent<Camera>().fieldOfView = Mathf.Clamp(GetComponent<Camera>().fieldOfView, minField, maxField);
			}
		}

		if(allowZoom)
		{
			if (Input.GetAxis("Mouse ScrollWheel") < 0) 
			{
				interact = true;

				// Each frame with wheel input moves the field of view by 2 degrees: up on a
				// downward scroll, down on an upward one.
				GetComponent<Camera>().fieldOfView += 2;
				GetComponent<Camera>().fieldOfView = Mathf.Clamp(GetComponent<Camera>().fieldOfView, minField, maxField);
			}

			if(Input.GetAxis("Mouse ScrollWheel") > 0)
			{
				interact = true;

				GetComponent<Camera>().fieldOfView -= 2;
				GetComponent<Camera>().fieldOfView = Mathf.Clamp(GetComponent<Camera>().fieldOfView, minField, maxField);
			}
		}
	}
}
