// Stand-in for Unity's GameObject, Component and Behaviour: active state, tag, layer, components, Find, messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool keep;         // DontDestroyOnLoad (on a root)
		internal bool prefab;       // Engine.MakePrefab (on a root)
		/// <summary>
		/// Any string is accepted as a tag here, whereas Unity throws when the tag is not defined
		/// in the project's tag list.
		/// </summary>
		public string tag = "Untagged";
		/// <summary>
		/// Any int is kept here; Unity rejects layers outside 0 to 31.
		/// </summary>
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			components.Add(new Transform { gameObject = this });
			Engine.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		public bool activeSelf => activeSelfFlag;
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parentT)
					if (!t.gameObject.activeSelfFlag) return false;
				return true;
			}
		}
		internal bool InPrefab => transform.root.gameObject.prefab;
		// In the scene and active: gets messages.
		internal bool Live => !destroyed && !InPrefab && activeInHierarchy;

		public void SetActive(bool value)
		{
			if (activeSelfFlag == value) return;
			activeSelfFlag = value;
			Engine.Refresh(this);
		}

		public T AddComponent<T>() where T : Component
		{
			T c = (T)Activator.CreateInstance(typeof(T), true);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour mb)
			{
				Engine.FillSerialized(mb);
				Engine.behaviours.Add(mb);
				Engine.Refresh(mb);
			}
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T t && !c.destroyed) return t;
			return default;
		}
		public T[] GetComponents<T>() => transform.Collect<T>(false, false);
		public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T[] all = transform.Collect<T>(true, includeInactive);
			return all.Length > 0 ? all[0] : default;
		}
		public T[] GetComponentsInChildren<T>() => transform.Collect<T>(true, false);

		// Runs the method on every script of the object that has it (not on an inactive object).
		public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!activeInHierarchy || InPrefab) return;
			bool got = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed)
					got |= Engine.Call(mb, methodName, value);
			if (!got && options == SendMessageOptions.RequireReceiver)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}
		// The same on the object and its active children.
		public void BroadcastMessage(string methodName)
		{
			if (InPrefab) return;
			foreach (MonoBehaviour mb in transform.Collect<MonoBehaviour>(true, false))
				if (!mb.destroyed) Engine.Call(mb, methodName, null);
		}

		// By name, or by a path "A/B/C" of parent names ("/A/B" from a root), among active scene objects.
		public static GameObject Find(string name)
		{
			string[] path = name.TrimStart('/').Split('/');
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (go.name != path[path.Length - 1] || !go.Live) continue;
				Transform t = go.transform;
				bool ok = true;
				for (int i = path.Length - 2; i >= 0 && ok; i--)
				{
					t = t.parentT;
					ok = t != null && t.name == path[i];
				}
				if (ok && name.StartsWith("/") && t.parentT != null) ok = false;
				if (ok) return go;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject go in Engine.objects.ToArray())
				if (go.tag == tag && go.Live) return go;
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
		public void BroadcastMessage(string methodName) => gameObject.BroadcastMessage(methodName);
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;
		public bool enabled
		{
			get => enabledFlag;
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				if (this is MonoBehaviour mb) Engine.Refresh(mb);
			}
		}
	}
}
