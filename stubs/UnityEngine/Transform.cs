// Stand-in for Unity's Transform: hierarchy, local and world pose composed through the parents.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		// Setting the parent keeps the world pose.
		public Transform parent
		{
			get => parentT;
			set
			{
				if (ReferenceEquals(value, parentT)) return;
				Vector3 pos = position, scale = lossyScale;
				Quaternion rot = rotation;
				parentT?.children.Remove(this);
				parentT = value;
				value?.children.Add(this);
				position = pos;
				rotation = rot;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
				Engine.Refresh(gameObject);
			}
		}
		static float Div(float a, float b) => b == 0 ? 0 : a / b;

		public Transform root { get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; } }
		public Transform GetChild(int i) => children[i];

		// A path of child names; finds inactive children too.
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children)
					if (c.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public Vector3 position
		{
			get => parentT == null ? localPosition : parentT.TransformPoint(localPosition);
			set => localPosition = parentT == null ? value : parentT.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => parentT == null ? localRotation : parentT.rotation * localRotation;
			set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
		}
		/// <summary>
		/// Scales multiply per axis and ignore the parents' rotations, whereas Unity derives
		/// lossyScale from the world matrix, so under a rotated, unevenly scaled parent the two
		/// give different values.
		/// </summary>
		public Vector3 lossyScale => parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);
		public Vector3 forward => rotation * Vector3.forward;

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = localPosition + localRotation * Vector3.Scale(localScale, p);
			return parentT == null ? v : parentT.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (parentT != null) p = parentT.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
		}
		public Vector3 TransformDirection(Vector3 d) => rotation * d;
		public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;

		public void LookAt(Vector3 p)
		{
			Vector3 d = p - position;
			if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, Vector3.up);
		}
		public void Rotate(Vector3 euler) => localRotation = localRotation * Quaternion.Euler(euler);

		// Components of this object (and, with deep, of its children depth first).
		internal T[] Collect<T>(bool deep, bool includeInactive)
		{
			List<T> r = new List<T>();
			Collect(r, deep, includeInactive, true);
			return r.ToArray();
		}
		void Collect<T>(List<T> r, bool deep, bool includeInactive, bool top)
		{
			if (deep && !includeInactive && !(top ? gameObject.activeInHierarchy : gameObject.activeSelf)) return;
			foreach (Component c in gameObject.components)
				if (c is T t && !c.destroyed) r.Add(t);
			if (deep) foreach (Transform ch in children.ToArray()) ch.Collect(r, true, includeInactive, false);
		}
	}
}
