using UnityEngine;

/// <summary>
/// On "Panel_potion": keeps the kitten the potions act on, the one last selected.
/// </summary>
public class PanelPotionScript : MonoBehaviour {

	public KittenControllerScript kitten;

	public void KittenSelected(KittenControllerScript k){
		kitten = k;
	}
}
