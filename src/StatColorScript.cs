/*
 * Colors sprites by the value of UIProgressBar.current, doing nothing when it is null. Normally
 * high values are green: 0.8 and up green, 0.5 yellow, 0.3 orange, below that red, with the
 * background colored too. In reverse mode the order flips, with limits 0.8, 0.5 and 0.2, and only
 * the sprite changes. For example, 0.25 gives red normally and yellow in reverse.
 */
using UnityEngine;

public class StatColorScript : MonoBehaviour {

	public UISprite sprite_to_color;
	public UISprite background_label;
	public Color green;
	public Color yellow;
	public Color orange;
	public Color red;
	public bool reverse;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void update_color(){
		   if(UIProgressBar.current != null){
				float value= UIProgressBar.current.value;
				 if(!reverse){
				if(value>=0.8){
					sprite_to_color.color= green;
					background_label.color=green;
				}else if(value>=0.5){
					sprite_to_color.color= yellow;
					background_label.color=yellow;
				}else if(value>=0.3){
					sprite_to_color.color= orange;
					background_label.color=orange;
				}else{
					sprite_to_color.color= red;
					background_label.color=red;
				}
				}else{
				  if(value>=0.8){
					sprite_to_color.color= red;
				}else  if(value>=0.5){
					sprite_to_color.color= orange ;
				}else  if(value>=0.2){
					sprite_to_color.color= yellow ;
				}else{
					sprite_to_color.color= green ;
				}
				}
			}
	}
}
