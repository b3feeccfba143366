using UnityEngine;

/// <summary>
/// Plays its position tween each time it is enabled; reset puts it back and hides it so the next
/// enable starts from the start.
/// </summary>
public class PoopSlidingScript : MonoBehaviour {

	TweenPosition tween;

	Vector3 default_pos;

	void Awake()
	{
		tween = this.GetComponent<TweenPosition> ();
		// Captured in Awake, before any tween moves it, as the rest position.
		default_pos = this.transform.position;
	}
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable()
	{
		tween.PlayForward ();
	}

	public void reset()
	{
		tween.ResetToBeginning ();
		this.transform.position = default_pos;
		this.gameObject.SetActive (false);
	}
}
