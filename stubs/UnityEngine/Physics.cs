// Stand-in for Unity's physics and camera: nothing is simulated. Raycast is real geometry against the
// colliders (each a box around its transform), Camera is a perspective projection, Rigidbody keeps its
// values, CharacterController.Move moves the transform and never below the height of its first Move.
using System;

namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform => collider?.transform;
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) => m.value;
		public static implicit operator LayerMask(int v) => new LayerMask { value = v };
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		// The nearest enabled collider of an active scene object whose layer is in the mask.
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = default;
			bool found = false;
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if ((layerMask & (1 << go.layer)) == 0 || !go.Live) continue;
				foreach (Component c in go.components)
					if (c is Collider col && col.enabled && !col.destroyed && col.Hit(ray, out float d) && d <= maxDistance && (!found || d < hit.distance))
					{
						found = true;
						hit = new RaycastHit { collider = col, distance = d, point = ray.origin + ray.direction * d };
					}
			}
			return found;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public Rigidbody attachedRigidbody => GetComponent<Rigidbody>();
		// The box (local center and size, times the world scale) that rays hit.
		internal virtual Vector3 BoxCenter => Vector3.zero;
		internal virtual Vector3 BoxSize => Vector3.one;

		internal bool Hit(Ray ray, out float dist)
		{
			dist = 0;
			Transform t = transform;
			Quaternion inv = Quaternion.Inverse(t.rotation);
			Vector3 ls = t.lossyScale;
			Vector3 center = t.position + t.rotation * Vector3.Scale(ls, BoxCenter);
			Vector3 half = Vector3.Scale(BoxSize, new Vector3(Math.Abs(ls.x), Math.Abs(ls.y), Math.Abs(ls.z))) * 0.5f;
			Vector3 o = inv * (ray.origin - center), d = inv * ray.direction;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < -half[i] || o[i] > half[i]) return false;
					continue;
				}
				float t1 = (-half[i] - o[i]) / d[i], t2 = (half[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
				if (near > far) return false;
			}
			if (far < 0) return false;
			dist = Math.Max(near, 0);
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		internal override Vector3 BoxCenter => center;
		internal override Vector3 BoxSize => size;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override Vector3 BoxSize => Vector3.one * (2 * radius);
	}

	public class CharacterController : Collider
	{
		public float radius = 0.5f, height = 2f;
		public Vector3 center;
		public bool isGrounded { get; private set; }
		bool moved;
		float floor;
		internal override Vector3 BoxCenter => center;
		internal override Vector3 BoxSize => new Vector3(2 * radius, Math.Max(height, 2 * radius), 2 * radius);

		public void Move(Vector3 motion)
		{
			Vector3 p = transform.position + motion;
			if (!moved) { moved = true; floor = transform.position.y; }
			isGrounded = p.y <= floor;
			if (isGrounded) p.y = floor;
			transform.position = p;
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
		public Vector3 velocity;
		// As a force over one physics step of a body of mass 1.
		public void AddForce(Vector3 force) => velocity += force * Time.fixedDeltaTime;
		public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
		public void AddForceAtPosition(Vector3 force, Vector3 position) => AddForce(force);
		public void AddTorque(Vector3 torque) { }
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject => collider?.gameObject;
		public Transform transform => collider?.transform;
	}

	public class ControllerColliderHit
	{
		public CharacterController controller;
		public Collider collider;
		public Vector3 moveDirection;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;

		// The enabled camera of an active scene object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects.ToArray())
					if (go.tag == "MainCamera" && go.Live)
						foreach (Component c in go.components)
							if (c is Camera cam && cam.enabled && !cam.destroyed) return cam;
				return null;
			}
		}

		float TanHalf => (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
		float Aspect => (float)Screen.width / Screen.height;

		// Screen pixels from the bottom left; the ray starts on the near plane.
		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 d = new Vector3((2f * p.x / Screen.width - 1f) * TanHalf * Aspect, (2f * p.y / Screen.height - 1f) * TanHalf, 1f);
			return new Ray(transform.position + transform.rotation * (d * nearClipPlane), transform.rotation * d);
		}
		// x, y in screen pixels, z the depth in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (w - transform.position);
			float sx = l.x / (l.z * TanHalf * Aspect), sy = l.y / (l.z * TanHalf);
			return new Vector3((sx + 1f) * 0.5f * Screen.width, (sy + 1f) * 0.5f * Screen.height, l.z);
		}
	}
}
