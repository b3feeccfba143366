/*
 * Moves the camera forward at a constant speed. Every half second it also moves the ground piece
 * it has just passed to the far end, so four pieces keep cycling ahead.
 */
using System.Collections;
using UnityEngine;

public class RunCameraScript : MonoBehaviour 
{
	public float speed = 10;
	public GameObject[] list_ground;
	public RunGroundScript[] list_script;
	
	public int item_size = 200;
	
	int pos;
	int pos_element = 1;
	// ajout d'élements au fur et à mesure//

	Transform myTransform;

	void Awake()
	{
		myTransform = transform;
	}

	// Use this for initialization
	void Start ()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		StartCoroutine (check_pos ());
	}
	
	// Update is called once per frame
	void Update () 
	{
		myTransform.position += Vector3.forward * speed * Time.deltaTime ;
	}

	public void reset()
	{
		transform.position = new Vector3 (0, 3.6f, 53.5f);
	}

	IEnumerator check_pos()
	{
		yield return new WaitForSeconds (0.5f);

		while(true)
		{
			// With item_size 200, once z passes 200, piece 0 moves to z 600 and pos_element
			// becomes 2. pos wraps after 3, so list_ground and list_script need four entries.
			if (myTransform.position.z > pos_element * item_size)
			{
				list_ground[pos].transform.position = new Vector3 (0,-2f,item_size*(pos_element+2));
				list_script[pos].change_pos_cube();
				pos_element ++;
				pos ++;
				if(pos > 3)
				{
					pos = 0;
				}
			}
			
			yield return new WaitForSeconds(0.5f);

		}
	}
		
}
