/*
 * Closing hides the linked plane object and then this panel.
 */
using UnityEngine;

public class PanelScreenScript : MonoBehaviour {

	public GameObject go_plane;

	public void close_panel(){
		go_plane.SetActive(false);
		NGUITools.SetActive(this.gameObject, false);
	}
}
