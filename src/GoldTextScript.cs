using UnityEngine;

/// <summary>
/// Floating amount shown when gold or an emerald is collected; play_animation replays its rise.
/// </summary>
public class GoldTextScript : MonoBehaviour {

	private UILabel label;
	private TweenPosition tweenPosition;

	void Awake(){
		label = GetComponent<UILabel>();
		tweenPosition = GetComponent<TweenPosition>();
	}

	public void text_mesh(string text){
		label.text = text;
	}

	public void play_animation(){
		tweenPosition.ResetToBeginning();
		tweenPosition.PlayForward();
	}
}
