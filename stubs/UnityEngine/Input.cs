// Stand-in for Unity's Input: the driver sets buttons, keys, mouse, touches, axes and acceleration; scripts read them.
// GetButtonDown / GetButtonUp / GetKeyDown / GetKeyUp are true only in the first frame after the change.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 rawPosition { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static readonly HashSet<string> buttons = new HashSet<string>(), buttonsBefore = new HashSet<string>();
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysBefore = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static Touch[] touchList = new Touch[0];

		public static Vector3 mousePosition { get; private set; }
		public static Vector3 acceleration { get; private set; }
		public static bool multiTouchEnabled = true;
		public static bool touchSupported => true;
		public static bool anyKey => keys.Count > 0 || buttons.Count > 0;
		public static bool anyKeyDown
		{
			get
			{
				foreach (KeyCode k in keys) if (!keysBefore.Contains(k)) return true;
				foreach (string b in buttons) if (!buttonsBefore.Contains(b)) return true;
				return false;
			}
		}

		// ---- driver side ----
		public static void SetButton(string name, bool down) { if (down) buttons.Add(name); else buttons.Remove(name); }
		public static void SetKey(KeyCode key, bool down) { if (down) keys.Add(key); else keys.Remove(key); }
		public static void SetMouse(Vector3 screenPos) => mousePosition = screenPos;
		public static void SetTouches(params Touch[] touches) => touchList = touches ?? new Touch[0];
		public static void SetAxis(string name, float v) => axes[name] = v;
		public static void SetAcceleration(Vector3 v) => acceleration = v;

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
		public static bool GetKeyUp(KeyCode key) => !keys.Contains(key) && keysBefore.Contains(key);
		public static bool GetKey(string name) => GetKey(Parse(name));
		public static bool GetKeyDown(string name) => GetKeyDown(Parse(name));
		public static bool GetKeyUp(string name) => GetKeyUp(Parse(name));
		static KeyCode Parse(string name) => System.Enum.TryParse(name, true, out KeyCode k) ? k : KeyCode.None;
		public static bool GetMouseButton(int b) => GetKey(KeyCode.Mouse0 + b);
		public static bool GetMouseButtonDown(int b) => GetKeyDown(KeyCode.Mouse0 + b);
		public static bool GetMouseButtonUp(int b) => GetKeyUp(KeyCode.Mouse0 + b);
		public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0f;
		public static float GetAxisRaw(string name) => GetAxis(name);
		public static int touchCount => touchList.Length;
		public static Touch[] touches => (Touch[])touchList.Clone();
		public static Touch GetTouch(int index) => touchList[index];
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		Menu = 319,
		RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306,
		Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
	}
}
