/*
 * Stores per-device screen sizes, panel y offsets and transform references as inspector-tunable
 * fields, along with a static debug_active value shared by all instances. Awake and Start are
 * empty, so the class only holds these values.
 */
using UnityEngine;

public class ScreenIOSScript : MonoBehaviour {

	public enum ios_active {none, ipad,iphone4,iphone5,ipadmini}
	public static ios_active debug_active;
	
	public Transform plane_show_screen;
	public Transform panel_top;
	public Transform panel_bot;
	public TweenPosition tweenPosition_panel_bot;
	
	private UIRoot root_camera;
	public int ipad_size=567;
	public int ipadMini_size=567;
	public int iphone4_size=503;
	public int iphone5_size=425; 
	
	public int ipad_bot_y=-60; 
	public int ipad_top_y= 56;
	public int iphone4_bot_y=-28;
	public int iphone4_top_y=23;
	public int iphone5_top_y=-11;
	public int iphone5_bot_y=10;
	public int ipadmini_top_y=53;
	public int ipadmini_bot_y=-53;
	
	void Awake(){
	}
	// Use this for initialization
	void Start () {
	}
}
