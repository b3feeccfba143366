/*
 * On Start, reads the saved "sound_state" (default 1) and sets the global listener volume to 0 if
 * it is 0, and to 1 otherwise.
 */
using UnityEngine;

public class CheckSoundScript : UnityEngine.MonoBehaviour
{

static int sound_state;
	void Awake () {
	
    }
	void Start () {
        sound_state = PlayerPrefs.GetInt("sound_state",1);

		if(sound_state == 0){
			Mute();
		}else{
            ActiveSound();
        }
	}
    public static void Toggle(){}
    public static void Mute(){
        AudioListener.volume = 0;
    }
     public static void ActiveSound(){
        AudioListener.volume = 1;
    }
	

	void Update () {
	
	}
}
