/*
 * Unlocks a button once the saved "nbr_day" (default 1) reaches allow_day. The sprite then takes
 * default_color if new_color is set, or white otherwise; unactive_go objects are shown and
 * active_go objects hidden. Before that day, the objects swap and the sprite turns grey. The check
 * runs on each enable and on refresh.
 */
using UnityEngine;

public class ButtonActivateScript : UnityEngine.MonoBehaviour
{
public int allow_day;
public UISprite black_button;
int nbr_day;
public GameObject[] unactive_go;
public GameObject[] active_go;

public Color default_color;
public bool new_color;

	void Awake () {
		if(black_button == null){
			black_button = GetComponent<UISprite>();
		}
		}
	void Start () {
	
	}
	void OnEnable(){
		check_button();
	}
	void Update () {
	
	}
	public void refresh(){
		check_button();
	}

	void check_button(){
		
		if(allow_day <= get_day()){
			if(new_color){
				black_button.color = default_color;
			}else{
			black_button.color = Color.white;}
			foreach(GameObject go in unactive_go){
				go.SetActive(true);
			}
			foreach(GameObject go in active_go){
				go.SetActive(false);
			}
		}else{
			foreach(GameObject go in unactive_go){
				go.SetActive(false);
			}
			foreach(GameObject go in active_go){
				go.SetActive(true);
			}
			black_button.color = new Color(0.4f, 0.4f, 0.4f, 1);
		}
	}
	int get_day(){
		
		return PlayerPrefs.GetInt("nbr_day",1);
	}

}
