using UnityEngine;

/// <summary>
/// On "anim_gold_1" to "anim_gold_3": the coins jumping out of a collected task.
/// </summary>
public class GoldJumpTaskScript : MonoBehaviour {

	private TweenPosition tweenPosition;

	void Awake(){
		tweenPosition = GetComponent<TweenPosition>();
	}

	public void play_animation(){
		tweenPosition.ResetToBeginning();
		tweenPosition.PlayForward();
	}
}
