// Stand-in for NGUI's tweeners (UITweener, TweenScale, TweenPosition, TweenRotation, TweenAlpha,
// TweenColor, TweenTransform): each holds from / to and applies the end value at the tween's next
// frame (its next Update, as NGUI animates from there), no motion over time. A play switches the
// tween on; PlayForward goes to `to`, PlayReverse to `from`, Toggle plays the other way from the
// last play (the first Toggle plays forward), ResetToBeginning applies `from` at once. Switching the
// tween on (enabled = true) plays it again the way it last went (forward if it never played).
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	// +1 after a forward play, -1 after a reverse play, 0 before any play.
	int lastPlay;
	// A play whose end value the next Update puts on.
	bool waiting;

	public new bool enabled
	{
		get => base.enabled;
		set
		{
			base.enabled = value;
			if (value) Play(lastPlay >= 0);
		}
	}

	public void Play(bool forward)
	{
		lastPlay = forward ? 1 : -1;
		waiting = true;
		base.enabled = true;
	}

	void Update()
	{
		if (!waiting) return;
		waiting = false;
		Apply(lastPlay > 0);
	}

	public void PlayForward() => Play(true);
	public void PlayReverse() => Play(false);
	public void Toggle() => Play(lastPlay <= 0);
	public void ResetToBeginning() => Apply(false);

	// Puts the end value (`to`) or the start value (`from`) on the target.
	protected abstract void Apply(bool atEnd);
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;
	protected override void Apply(bool atEnd) => transform.localScale = atEnd ? to : from;
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;
	protected override void Apply(bool atEnd) => transform.localPosition = atEnd ? to : from;
}

// from / to are Euler angles in degrees.
public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;
	protected override void Apply(bool atEnd) => transform.localRotation = Quaternion.Euler(atEnd ? to : from);
}

// Sets the alpha of the widget (label or sprite) on the same object.
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;
	protected override void Apply(bool atEnd)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w == null) return;
		Color c = w.color;
		c.a = atEnd ? to : from;
		w.color = c;
	}
}

// Sets the colour of the widget (label or sprite) on the same object.
public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;
	protected override void Apply(bool atEnd)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.color = atEnd ? to : from;
	}
}

// Moves the object onto another transform's world position, rotation and scale. Without a `from`
// transform the start is the pose the object had when it first played.
public class TweenTransform : UITweener
{
	public Transform from;
	public Transform to;
	bool hasStart;
	Vector3 startPos, startScale;
	Quaternion startRot;

	protected override void Apply(bool atEnd)
	{
		if (from == null && !hasStart)
		{
			hasStart = true;
			startPos = transform.position;
			startRot = transform.rotation;
			startScale = transform.localScale;
		}
		if (atEnd)
		{
			if (to == null) return;
			transform.position = to.position;
			transform.rotation = to.rotation;
			transform.localScale = to.localScale;
		}
		else if (from != null)
		{
			transform.position = from.position;
			transform.rotation = from.rotation;
			transform.localScale = from.localScale;
		}
		else
		{
			transform.position = startPos;
			transform.rotation = startRot;
			transform.localScale = startScale;
		}
	}
}
