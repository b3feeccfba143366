using UnityEngine;

// A physics contact delivered by the driver, as the physics engine would: A gets the collision
// messages its scripts have about B's collider.
static class Contact
{
	public static void Deliver(GameObject a, GameObject b)
	{
		Collider collider = b.GetComponent<Collider>();
		a.SendMessage("OnCollisionEnter", new Collision { collider = collider }, SendMessageOptions.DontRequireReceiver);
		a.SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = collider, controller = a.GetComponent<CharacterController>() }, SendMessageOptions.DontRequireReceiver);
		a.SendMessage("OnParticleCollision", b, SendMessageOptions.DontRequireReceiver);
	}
}
