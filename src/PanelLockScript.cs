using UnityEngine;

/// <summary>
/// On "Panel_lock": the notice that an item opens only from a given day.
/// </summary>
public class PanelLockScript : MonoBehaviour {

	public enum items_lock
	{
		griffoir,
		mirroir,
		laser
	}

	public UILabel label_day;

	private TweenScale tweenScale;
	private PanelManagerScript panelManager;

	void Awake(){
		tweenScale = GetComponent<TweenScale>();
		panelManager = GameObject.Find("UI Root").GetComponent<PanelManagerScript>();
	}

	public void define_item(int day, items_lock item){
		label_day.text = LanguageScript.get_string(0) + " " + day;
		panelManager.CloseAll();
		tweenScale.PlayForward();
	}
}
