using UnityEngine;

// Small helpers the scene builders share: objects, children with a component, closed panels.
static class Make
{
	// A new active object, placed at the parent's origin.
	public static GameObject Obj(string name, GameObject parent = null, int layer = 0, string tag = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
			go.transform.localScale = Vector3.one;
		}
		go.layer = layer;
		if (tag != null)
			go.tag = tag;
		return go;
	}

	// A new child object holding a component of type T.
	public static T Add<T>(string name, GameObject parent = null) where T : Component
	{
		return Obj(name, parent).AddComponent<T>();
	}

	// A closed NGUI panel: scale 0, opened by its TweenScale (0 -> 1).
	public static TweenScale Panel(string name, GameObject parent)
	{
		TweenScale tween = Add<TweenScale>(name, parent);
		tween.from = Vector3.zero;
		tween.to = Vector3.one;
		tween.transform.localScale = Vector3.zero;
		return tween;
	}
}
