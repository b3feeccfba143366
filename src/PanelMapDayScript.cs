using UnityEngine;

/// <summary>
/// The days map: the marker stands on the spot of the current day.
/// </summary>
public class PanelMapDayScript : MonoBehaviour {

	public Transform marker;
	// One spot per day, day 1 first.
	public Transform[] all_days;

	public void move_next_day(int day){
		// A day past the last spot stays on the last spot (day 41 on a 40-spot map).
		int pos = Mathf.Clamp(day - 1, 0, all_days.Length - 1);
		marker.position = all_days[pos].position;
	}
}
