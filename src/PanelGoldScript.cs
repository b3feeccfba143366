/*
 * Holds a public gold sprite reference and exposes two parameterless public methods.
 */
using UnityEngine;

public class PanelGoldScript : MonoBehaviour {

	public GameObject 	gold_sprite;

	public void disable_gold_sprite(){
	}
	public void enable_gold_sprite(){
	}
}
