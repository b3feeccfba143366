using UnityEngine;

/// <summary>
/// On "UI Root": closes every open panel of the scene, so the panel opened next is the only one.
/// </summary>
public class PanelManagerScript : MonoBehaviour {

	public TweenScale[] all_panels;

	public void CloseAll(){
		for (int i = 0; i < all_panels.Length; i++) {
			// Scale above 0 means the panel is shown, as the panels themselves read it.
			if (all_panels[i].transform.localScale.x > 0) {
				all_panels[i].PlayReverse();
			}
		}
	}
}
