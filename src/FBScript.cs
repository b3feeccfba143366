/*
 * Declares only fields: references to panels, a camera script, labels, a sound and the sleep
 * panel, plus a cached texture and a settings object. No methods use them here.
 */
using UnityEngine;

public class FBScript : MonoBehaviour {

	public string ApiQuery= string.Empty; 
	public GameObject plane;
	public GUIText last_response;

	public GameObject panel_bot_go;
	public GameObject panel_top_go;
	public GameObject panel_screen_go;
	public GameObject title_sprite;
	public CameraFollowScript cameraScript;
	public AudioClip photo_sound;
	public UILabel txt_button_screen;
	public UILabel txt_button_wakeup;
	public PanelSleepScript panelSleep;
	Texture2D last_screen;
	GameSettingsScript settings;
}
