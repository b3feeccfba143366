using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

// One line of the input script: a device event, as the phone and the UI event system deliver it.
public static class Script
{
	public static void Run(string line)
	{
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#"))
			return;
		switch (w[0])
		{
		case "wait":
			Engine.Run(Number(w[1]));
			break;
		case "tap":
			Press(Point(w[1]));
			Release();
			break;
		case "hold":
			Press(Point(w[1]));
			Engine.Run(Number(w[2]));
			Release();
			break;
		case "drag":
			Drag(Point(w[1]), Point(w[2]), w.Length > 3 ? Number(w[3]) : 0.3f);
			break;
		case "key":
			KeyCode key = Enum.Parse<KeyCode>(w[1], true);
			Input.SetKey(key, true);
			Engine.Frame();
			Input.SetKey(key, false);
			Engine.Frame();
			break;
		case "click":
			Click(Find(w[1]), w[2], w.Length > 3 ? new[] { Argument(w[3]) } : new object[0]);
			Engine.Frame();
			break;
		case "trigger":
		case "exit":
			Find(w[1]).SendMessage(w[0] == "trigger" ? "OnTriggerEnter" : "OnTriggerExit", Find(w[2]).GetComponent<Collider>(), SendMessageOptions.DontRequireReceiver);
			Engine.Frame();
			break;
		case "collide":
			Contact.Deliver(Find(w[1]), Find(w[2]));
			Engine.Frame();
			break;
		case "type":
			UILabel field = Find(w[1]).GetComponent<UILabel>() ?? throw new ArgumentException(w[1] + " is no input field's label");
			field.text = string.Join(" ", w.Skip(2));
			Engine.Frame();
			break;
		case "scroll":
			Input.SetAxis("Mouse ScrollWheel", Number(w[1]));
			Engine.Frame();
			Input.SetAxis("Mouse ScrollWheel", 0f);
			Engine.Frame();
			break;
		case "pinch":
			Pinch(Number(w[1]));
			break;
		case "show":
			Console.WriteLine(Show(string.Join(" ", w.Skip(1))));
			break;
		default:
			throw new ArgumentException("unknown input line: " + line);
		}
	}

	public static string Show(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null)
			return name + ": not active";
		UILabel label = go.GetComponent<UILabel>();
		UIProgressBar bar = go.GetComponent<UIProgressBar>();
		Camera camera = go.GetComponent<Camera>();
		// A panel at scale 0 is a closed one.
		return name + ": " + (label != null ? label.text : bar != null ? Text(bar.value) : camera != null ? Text(camera.fieldOfView)
			: go.transform.localScale.x == 0f ? "closed" : "active");
	}

	static string Text(float f)
	{
		return f.ToString(CultureInfo.InvariantCulture);
	}

	// The methods through which the store reports a payment: the store's to call, never a button's.
	static readonly string[] Store = { "Purchaser.ProcessPurchase", "Purchaser.ValidPurchase", "ValidInAppScript.Add_item" };

	// A button's click reaches a public method of the game's scripts on the object, as the
	// button's target is set in the scene, not the NGUI pieces beside them.
	static void Click(GameObject button, string method, object[] args)
	{
		foreach (MonoBehaviour script in button.GetComponents<MonoBehaviour>())
		{
			MethodInfo info = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public, null, args.Select(a => a.GetType()).ToArray(), null);
			if (script.GetType().Assembly != typeof(GameSettingsScript).Assembly || info == null)
				continue;
			if (Store.Contains(script.GetType().Name + "." + method))
				throw new ArgumentException("no button calls " + script.GetType().Name + "." + method + ": only the store reports a payment");
			try
			{
				if (info.Invoke(script, args) is IEnumerator routine)
					script.StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine("Exception: " + e.InnerException);
				Engine.Errors.Add(e.InnerException);
			}
			return;
		}
		throw new ArgumentException("no script on " + button.name + " has a public " + method);
	}

	static GameObject Find(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null)
			throw new ArgumentException("no active object " + name);
		return go;
	}

	static float Number(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static object Argument(string s)
	{
		if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i))
			return i;
		if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f))
			return f;
		return s;
	}

	// X,Y on the screen, or where the main camera sees the named object.
	static Vector3 Point(string s)
	{
		string[] xy = s.Split(',');
		if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x))
			return new Vector3(x, Number(xy[1]), 0f);
		Vector3 p = Camera.main.WorldToScreenPoint(Find(s).transform.position);
		return new Vector3(p.x, p.y, 0f);
	}

	// Two fingers either side of the screen's middle move apart by d pixels (together when negative) in one frame, then lift.
	static void Pinch(float d)
	{
		float x = Screen.width / 2f, y = Screen.height / 2f, gap = 100f + Math.Abs(d) + d;
		Input.SetTouches(
			new Touch { fingerId = 0, position = new Vector2(x - gap / 2, y), deltaPosition = new Vector2(-d / 2, 0) },
			new Touch { fingerId = 1, position = new Vector2(x + gap / 2, y), deltaPosition = new Vector2(d / 2, 0) });
		Engine.Frame();
		Input.SetTouches();
		Engine.Frame();
	}

	static void Press(Vector3 p)
	{
		Input.SetMouse(p);
		Input.SetButton("Fire1", true);
		Engine.Frame();
	}

	static void Release()
	{
		Input.SetButton("Fire1", false);
		Engine.Frame();
	}

	static void Drag(Vector3 from, Vector3 to, float seconds)
	{
		Press(from);
		int steps = Math.Max(1, (int)(seconds * 30f));
		for (int i = 1; i <= steps; i++)
		{
			Input.SetMouse(Vector3.Lerp(from, to, (float)i / steps));
			Engine.Frame();
		}
		Release();
	}
}
