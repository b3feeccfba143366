using UnityEngine;
using Facebook.Unity;

public class FacebookScript : MonoBehaviour {

	void Awake () {
		// Init only once; later loads just log an activation event.
		if (!FB.IsInitialized) {
		    // Initialize the Facebook SDK
		    FB.Init(InitCallback, OnHideUnity);
		} else {
		    // Already initialized, signal an app activation App Event
		    FB.ActivateApp();
		}
	}

	void InitCallback () {
		if (FB.IsInitialized) {
		    // Signal an app activation App Event
		    FB.ActivateApp();
		} else {
		    Debug.Log("Failed to Initialize the Facebook SDK");
		}
	}

	/// <summary>
	/// Called when the SDK covers or reveals the game; timeScale 0 freezes deltaTime-based motion.
	/// </summary>
	void OnHideUnity (bool isGameShown) {
		if (!isGameShown) {
		    // Pause the game - we want to stop the game running in the background.
		    Time.timeScale = 0;
		} else {
		    // Resume the game - we're getting focus again.
		    Time.timeScale = 1;
		}
	}

}
