// Stand-in for NGUI's UIProgressBar / UISlider and EventDelegate: a value from 0 to 1; a change of
// value runs the onChange callbacks with UIProgressBar.current set to the bar.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	// The bar whose onChange callbacks are running (null outside them).
	public static UIProgressBar current;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	float barValue;

	public float value
	{
		get => barValue;
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == barValue) return;
			barValue = v;
			UIProgressBar before = current;
			current = this;
			foreach (EventDelegate d in onChange.ToArray()) d.Execute();
			current = before;
		}
	}
}

public class UISlider : UIProgressBar
{
}

// One callback: a method of a script (by name, as a scene file names it).
public class EventDelegate
{
	public MonoBehaviour target;
	public string methodName;

	public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

	public void Execute()
	{
		if (target == null) return;
		target.GetType().GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)
			.Invoke(target, null);
	}
}
