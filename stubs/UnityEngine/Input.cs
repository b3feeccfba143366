// Stand-in for Unity's Input: the driver sets buttons, keys, mouse, touches and axes; scripts read them (acceleration stays zero).
// GetButtonDown / GetButtonUp / GetKeyDown are true only in the first frame after the change.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
	}

	public static class Input
	{
		static readonly HashSet<string> buttons = new HashSet<string>(), buttonsBefore = new HashSet<string>();
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysBefore = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static Touch[] touchList = new Touch[0];

		public static Vector3 mousePosition { get; private set; }
		public static Vector3 acceleration { get; private set; }

		// ---- driver side ----
		public static void SetButton(string name, bool down) { if (down) buttons.Add(name); else buttons.Remove(name); }
		public static void SetKey(KeyCode key, bool down) { if (down) keys.Add(key); else keys.Remove(key); }
		public static void SetMouse(Vector3 screenPos) => mousePosition = screenPos;
		public static void SetTouches(params Touch[] touches) => touchList = touches ?? new Touch[0];
		public static void SetAxis(string name, float v) => axes[name] = v;

		internal static void EndFrame()
		{
			buttonsBefore.Clear();
			buttonsBefore.UnionWith(buttons);
			keysBefore.Clear();
			keysBefore.UnionWith(keys);
		}
		internal static void ResetState()
		{
			buttons.Clear(); buttonsBefore.Clear(); keys.Clear(); keysBefore.Clear(); axes.Clear();
			touchList = new Touch[0];
			mousePosition = Vector3.zero;
			acceleration = Vector3.zero;
		}

		// ---- script side ----
		public static bool GetButton(string name) => buttons.Contains(name);
		public static bool GetButtonDown(string name) => buttons.Contains(name) && !buttonsBefore.Contains(name);
		public static bool GetButtonUp(string name) => !buttons.Contains(name) && buttonsBefore.Contains(name);
		public static bool GetKey(KeyCode key) => keys.Contains(key);
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !keysBefore.Contains(key);
		/// <summary>
		/// An axis that was never set reads 0 here, while Unity throws an ArgumentException for an
		/// axis not defined in the Input Manager; the value also comes back exactly as set, with
		/// none of Unity's smoothing.
		/// </summary>
		public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0f;
		public static int touchCount => touchList.Length;
		public static Touch GetTouch(int index) => touchList[index];
	}

	public enum KeyCode
	{
		Return = 13, Escape = 27, Space = 32,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276
	}
}
