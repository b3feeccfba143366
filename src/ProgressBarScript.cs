/*
 * Wraps the UISlider on the same object so callers can read and set its value, and swaps the
 * linked sprite's image by name.
 */
using UnityEngine;

public class ProgressBarScript : MonoBehaviour
{
	public UISprite sprite;
	UISlider _uiSlider;
	
	void Awake()
	{
		_uiSlider = GetComponent<UISlider>();
	}

	public float value
	{
		get
		{
			return _uiSlider.value;
		}
		set
		{
			_uiSlider.value = value;
		}
	}

	public void define_sprite(string name){
		
		sprite.spriteName = name;
	}
}
