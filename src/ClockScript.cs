/*
 * Once go_start runs, each frame shows myTime minus the elapsed seconds to one decimal, clamped at
 * 0. The label switches to label_color[0] below 10 and to label_color[1] below 5. stop_time shows
 * the elapsed time instead and stops updates.
 */
using UnityEngine;

public class ClockScript : UnityEngine.MonoBehaviour
{
public float myTime;
private float time;
private float start_time;
UILabel label;
bool start;
bool orange;
bool red;

public Color[] label_color;

	void Awake () {
		label = GetComponent<UILabel>();
		time = 1;
	}
	void Start () {
		start_time = Time.time;
	}
	void Update () {
		if(start){
			time = myTime - Time.time + start_time;
			if(!orange){
				if(time < 10){
					orange = true ;
					label.color = label_color[0];
				}
			}else if(!red){
				if(time < 5){
					red = true ;
					label.color = label_color[1];
				}
			}
			if(time < 0){
				time = 0;
			}
			label.text = time.ToString("F1")+"";
		}
	}
	public float get_time_left(){
		return time;
	}
	public void go_start(){
		time = 1;
		start_time = Time.time;
		start = true;
		orange =false;
		red = false;
		label.color = label_color[2];
	}
	public void stop_time(){
		// From here on, get_time and get_time_left return elapsed time rather than time remaining.
		time = Time.time - start_time;
		label.text = time.ToString("F1")+"";
		start = false;
	}
	public float get_time(){
		return time;
	}
}
