// Stand-in for Unity's physics and cameras: no simulation; Raycast is real geometry against collider boxes,
// Camera is a perspective projection; Rigidbody and CharacterController are plain holders (Move moves the transform).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Ray
	{
		Vector3 dir;
		public Vector3 origin;
		public Vector3 direction { get => dir; set => dir = value.normalized; }
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }
		public Vector3 GetPoint(float distance) => origin + dir * distance;
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform => collider?.transform;
		public Rigidbody rigidbody => collider?.GetComponent<Rigidbody>();
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) => m.value;
		public static implicit operator LayerMask(int v) => new LayerMask { value = v };
		static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		public static int NameToLayer(string name) => Array.IndexOf(builtIn, name) is int i && i >= 0 && name != "" ? i : -1;
		public static string LayerToName(int layer) => layer >= 0 && layer < builtIn.Length ? builtIn[layer] : "";
		public static int GetMask(params string[] names)
		{
			int m = 0;
			foreach (string n in names) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
			return m;
		}
	}

	public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public const int AllLayers = ~0;
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray, out hit, float.PositiveInfinity, DefaultRaycastLayers);
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) => Raycast(ray, out hit, maxDistance, DefaultRaycastLayers);
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = default;
			bool found = false;
			foreach (Collider c in Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				if (c.Intersect(ray, out float d, out Vector3 n) && d <= maxDistance && (!found || d < hit.distance))
				{
					found = true;
					hit = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d), normal = n };
				}
			}
			return found;
		}
		public static bool Raycast(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) => Raycast(ray, out _, maxDistance, layerMask);
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) => Raycast(new Ray(origin, direction), out _, maxDistance, layerMask);
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) => Raycast(new Ray(origin, direction), out hit, maxDistance, layerMask);
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			List<RaycastHit> r = new List<RaycastHit>();
			foreach (Collider c in Colliders())
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && c.Intersect(ray, out float d, out Vector3 n) && d <= maxDistance)
					r.Add(new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d), normal = n });
			return r.ToArray();
		}

		static IEnumerable<Collider> Colliders()
		{
			foreach (GameObject go in Engine.objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy && !go.InPrefab)
					foreach (Component c in go.components)
						if (c is Collider col && col.enabled && !col.destroyed) yield return col;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public PhysicMaterial material, sharedMaterial;
		public Rigidbody attachedRigidbody => GetComponent<Rigidbody>();
		// Box in local space (center, size) that the ray tests use.
		internal virtual Vector3 BoxCenter => Vector3.zero;
		internal virtual Vector3 BoxSize => Vector3.one;

		internal bool Intersect(Ray ray, out float dist, out Vector3 normal)
		{
			dist = 0; normal = Vector3.zero;
			Transform t = transform;
			Quaternion inv = Quaternion.Inverse(t.rotation);
			Vector3 ls = t.lossyScale;
			Vector3 c = t.position + t.rotation * Vector3.Scale(ls, BoxCenter);
			Vector3 half = Vector3.Scale(BoxSize, new Vector3(Math.Abs(ls.x), Math.Abs(ls.y), Math.Abs(ls.z))) * 0.5f;
			Vector3 o = inv * (ray.origin - c), d = inv * ray.direction;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			int axis = -1;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < -half[i] || o[i] > half[i]) return false;
					continue;
				}
				float t1 = (-half[i] - o[i]) / d[i], t2 = (half[i] - o[i]) / d[i];
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > tmin) { tmin = t1; axis = i; }
				if (t2 < tmax) tmax = t2;
				if (tmin > tmax) return false;
			}
			if (tmax < 0) return false;
			dist = tmin >= 0 ? tmin : 0;
			if (axis >= 0)
			{
				Vector3 n = Vector3.zero;
				n[axis] = d[axis] > 0 ? -1 : 1;
				normal = t.rotation * n;
			}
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
		public Vector3 center;
		public float radius = 0.5f;
		internal override Vector3 BoxCenter => center;
		internal override Vector3 BoxSize => Vector3.one * (2 * radius);
	}
	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2f;
		public int direction = 1;
		internal override Vector3 BoxCenter => center;
		internal override Vector3 BoxSize { get { Vector3 s = Vector3.one * (2 * radius); s[direction] = Math.Max(height, 2 * radius); return s; } }
	}
	public class MeshCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public bool convex;
		internal override Vector3 BoxSize => size;
	}
	public class PhysicMaterial : Object { }

	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
	public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool useGravity = true;
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f, drag, angularDrag = 0.05f;
		public RigidbodyConstraints constraints;
		public bool detectCollisions = true;
		public Vector3 position { get => transform.position; set => transform.position = value; }
		public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
		public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
		public void AddForce(Vector3 force, ForceMode mode)
		{
			float dt = Time.fixedDeltaTime;
			switch (mode)
			{
				case ForceMode.Force: velocity += force * (dt / mass); break;
				case ForceMode.Acceleration: velocity += force * dt; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				default: velocity += force; break;
			}
		}
		public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
		public void AddRelativeForce(Vector3 force) => AddForce(transform.TransformDirection(force));
		public void AddForceAtPosition(Vector3 force, Vector3 position) => AddForce(force);
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode) => AddForce(force, mode);
		public void AddTorque(Vector3 torque) { }
		public void MovePosition(Vector3 p) => transform.position = p;
		public void MoveRotation(Quaternion q) => transform.rotation = q;
		public void Sleep() { }
		public void WakeUp() { }
	}

	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public class CharacterController : Collider
	{
		public float radius = 0.5f, height = 2f, slopeLimit = 45f, stepOffset = 0.3f;
		public Vector3 center;
		public Vector3 velocity { get; private set; }
		public bool isGrounded { get; private set; }
		bool moved;
		float floor;
		internal override Vector3 BoxCenter => center;
		internal override Vector3 BoxSize => new Vector3(2 * radius, Math.Max(height, 2 * radius), 2 * radius);

		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 p = transform.position;
			if (!moved) { moved = true; floor = p.y; }
			Vector3 n = p + motion;
			isGrounded = n.y <= floor;
			if (isGrounded) n.y = floor;
			transform.position = n;
			velocity = Time.deltaTime > 0 ? (n - p) / Time.deltaTime : Vector3.zero;
			return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
		}
		public bool SimpleMove(Vector3 speed) { Move(speed * Time.deltaTime); return isGrounded; }
	}

	public class Collision
	{
		public Collider collider;
		public Vector3 relativeVelocity;
		public GameObject gameObject => collider?.gameObject;
		public Transform transform => collider?.transform;
		public Rigidbody rigidbody => collider?.GetComponent<Rigidbody>();
		public ContactPoint[] contacts = new ContactPoint[0];
	}
	public struct ContactPoint
	{
		public Vector3 point, normal;
		public Collider thisCollider, otherCollider;
	}
	public class ControllerColliderHit
	{
		public CharacterController controller;
		public Collider collider;
		public Vector3 point, normal, moveDirection;
		public float moveLength;
		public GameObject gameObject => collider?.gameObject;
		public Transform transform => collider?.transform;
		public Rigidbody rigidbody => collider?.GetComponent<Rigidbody>();
	}

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f, farClipPlane = 1000f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public float depth;
		public int cullingMask = -1;
		public Color backgroundColor = Color.black;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Rect rect = new Rect(0, 0, 1, 1);
		public float aspect => (float)Screen.width / Screen.height;
		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects.ToArray())
					if (!go.destroyed && go.tag == "MainCamera" && go.activeInHierarchy && !go.InPrefab)
						foreach (Component c in go.components)
							if (c is Camera cam && cam.enabled && !cam.destroyed) return cam;
				return null;
			}
		}
		public static Camera[] allCameras
		{
			get
			{
				List<Camera> r = new List<Camera>();
				foreach (GameObject go in Engine.objects.ToArray())
					if (!go.destroyed && go.activeInHierarchy && !go.InPrefab)
						foreach (Component c in go.components)
							if (c is Camera cam && cam.enabled && !cam.destroyed) r.Add(cam);
				return r.ToArray();
			}
		}

		float TanHalf => (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

		public Ray ScreenPointToRay(Vector3 p)
		{
			float nx = 2f * p.x / Screen.width - 1f, ny = 2f * p.y / Screen.height - 1f;
			if (orthographic)
			{
				Vector3 o = new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, nearClipPlane);
				return new Ray(transform.position + transform.rotation * o, transform.forward);
			}
			Vector3 d = new Vector3(nx * TanHalf * aspect, ny * TanHalf, 1f);
			return new Ray(transform.position + transform.rotation * (d * nearClipPlane), transform.rotation * d);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (w - transform.position);
			float sx, sy;
			if (orthographic) { sx = l.x / (orthographicSize * aspect); sy = l.y / orthographicSize; }
			else { sx = l.x / (l.z * TanHalf * aspect); sy = l.y / (l.z * TanHalf); }
			return new Vector3((sx + 1f) * 0.5f * Screen.width, (sy + 1f) * 0.5f * Screen.height, l.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float nx = 2f * p.x / Screen.width - 1f, ny = 2f * p.y / Screen.height - 1f;
			Vector3 l = orthographic
				? new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, p.z)
				: new Vector3(nx * TanHalf * aspect * p.z, ny * TanHalf * p.z, p.z);
			return transform.position + transform.rotation * l;
		}
		public Vector3 WorldToViewportPoint(Vector3 w)
		{
			Vector3 s = WorldToScreenPoint(w);
			return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v) => ScreenToWorldPoint(new Vector3(v.x * Screen.width, v.y * Screen.height, v.z));
		public Ray ViewportPointToRay(Vector3 v) => ScreenPointToRay(new Vector3(v.x * Screen.width, v.y * Screen.height, 0));
	}
}
