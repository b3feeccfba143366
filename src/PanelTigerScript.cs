/*
 * Exposes a Toggle that flips its assigned scale tween.
 */
using UnityEngine;

public class PanelTigerScript : MonoBehaviour
{
	public TweenScale tweenScale;

	void Awake()
	{

	}

	void Start ()
	{
		
	}
	
	void Update ()
	{
	}

	public void Toggle()
	{
		tweenScale.Toggle();
	}
}
