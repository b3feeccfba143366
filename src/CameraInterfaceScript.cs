/*
 * Reports whether the pointer is over a layer-14 collider within 200 units of the
 * "Camera_interface" camera. It returns false until Awake has cached that camera.
 */
using UnityEngine;

public class CameraInterfaceScript : UnityEngine.MonoBehaviour
{
    static Camera cam;
    void Awake(){
        cam = GameObject.Find("Camera_interface").GetComponent<Camera>();
    }

    public static bool raycast_touch_interface(){
		 if (cam) {
			RaycastHit hit;
			Ray touch = cam.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast(touch, out hit, 200, 1 << 14))
				{
					return true;
				}
		}
       return false;
    }

}
