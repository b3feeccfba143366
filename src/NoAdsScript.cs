/*
 * An empty MonoBehaviour: Start and Update do nothing.
 */
using UnityEngine;

public class NoAdsScript : MonoBehaviour {

	void Start () {
	}

	void Update () {
	}
}
