/*
 * Stops wool entering this trigger by zeroing its velocity. Front and side zones do this for every
 * object tagged "wool", and a behind zone does it only when the wool is at a greater z than the
 * zone.
 */
using UnityEngine;

public class WoolProtectScript : MonoBehaviour {
	public enum direction
	{
		front,
		behind,
		side
	}
	private Transform myTransform;
	public direction currDirection;
	void Awake() {
		myTransform = transform;
	}
	void Start () {
	
	}
	
	void Update () {
	
	}

	void OnTriggerEnter(Collider other){
		if(other.tag == "wool"){
			if (currDirection == direction.behind)
			{
				if(other.transform.position.z > myTransform.position.z)
				{
					Slow_ball(other);
				}
			}
			if (currDirection == direction.front)
			{
				Slow_ball (other);
			}
			if (currDirection == direction.side)
			{
				Slow_ball (other);
			}
		}
	}

	void Slow_ball(Collider other){
		if(!other.GetComponent<Rigidbody>().isKinematic)
		{
			other.GetComponent<Rigidbody>().velocity = Vector3.zero;
		}
	}
}
