using UnityEngine;

public class SmoothFollowScript : MonoBehaviour {

    // The target we are following
    public Transform cat;
    // the height we want the camera to be above the target
    public float offset;
    public float damping = 5;
    private Transform my_transform;
    // Use this for initialization
    void Start () {
    my_transform= transform;
    }

        // Update is called once per frame
        void Update () {
        }

        /// <summary>
        /// Follows the cat on y only, plus offset; x and z stay where the camera is.
        /// </summary>
        void FixedUpdate () {
       		Vector3 wanted_position= cat.position;
			Vector3 actual_position=my_transform.position;
		   wanted_position.x= actual_position.x;
		   wanted_position.z= my_transform.position.z;
		   wanted_position.y= wanted_position.y+offset;
    		// With damping 5, each step closes a damping*deltaTime share of the gap.
    		my_transform.position = Vector3.Lerp(my_transform.position,wanted_position,damping * Time.deltaTime);
        }
}
