/*
 * Draws a full-screen texture whose alpha fades toward 0 or 1 each GUI pass. BeginFade sets the
 * direction, and each level load restarts the fade-in.
 */
using UnityEngine;

public class FadingScript : MonoBehaviour {

	public Texture2D fadeOutTexture;
	public float fadeSpeed = 0.8f;

	/// <summary>
	/// In Unity's GUI, lower depth draws on top, so -1000 keeps the overlay above other GUI.
	/// </summary>
	private int drawDepth = -1000;
	private float alpha = 1.0f;
	private int fadeDir = -1;

	void OnGUI ()
	{
	    // Alpha starts at 1 and moves at -1, so the scene fades in over 1/0.8 = 1.25 s.
	    alpha += fadeDir * fadeSpeed * Time.deltaTime;
	    alpha = Mathf.Clamp01(alpha);
	    
	    GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
	    GUI.depth = drawDepth;
	    GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), fadeOutTexture);
	}

	public float BeginFade(int direction)
	{
	    fadeDir = direction;
	    // Returns the rate, so callers can derive how long a full fade takes.
	    return (fadeSpeed);
	}

	void OnLevelWasLoaded()
	{
	    BeginFade(-1);
	}

}
