// Stand-in for Unity's Object: name, the "destroyed equals null" rule, Instantiate, DestroyImmediate, DontDestroyOnLoad.

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objName = "";

		public virtual string name { get => objName; set => objName = value; }

		// A destroyed object compares equal to null and is false, as in Unity.
		internal static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
		public static implicit operator bool(Object o) => Alive(o);
		public static bool operator ==(Object a, Object b)
		{
			bool la = Alive(a), lb = Alive(b);
			if (!la || !lb) return la == lb;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object u ? this == u : (o == null && !Alive(this));
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name + " (" + GetType().FullName + ")";
		internal Object CloneAsset() => (Object)MemberwiseClone();

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, true, position, rotation);
		public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, false, default, default);

		public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			// Unity honours this only for root objects and warns otherwise; here any object or
			// component marks its root's object as kept.
			if (go != null) go.transform.root.gameObject.keep = true;
		}
	}
}
