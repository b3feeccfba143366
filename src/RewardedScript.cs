/*
 * Toggles a scale tween when a click misses the interface and hits an object on one chosen layer.
 * It also forwards reward requests to the ads manager that Start finds by name.
 */
using UnityEngine;

public class RewardedScript : MonoBehaviour 
{
	public TweenScale tweenScale;
	public AdsManagerScript adsManager;

	// Use this for initialization
	void Start () 
	{
		adsManager = GameObject.Find ("Ads_manager_google").GetComponent<AdsManagerScript> ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetButtonDown("Fire1"))
		{
			Ray myRay = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit myHit;
			
			if(!CameraInterfaceScript.raycast_touch_interface())
			{
				// Mask 1 << 31 limits the ray to that single layer within 200 units.
				if (Physics.Raycast(myRay, out myHit,200,1 << 31))
				{   
					Toggle();
				}
			}
		}
	}

	public void Toggle()
	{
		tweenScale.Toggle ();
	}

	public void AskRewarded()
	{
		print ("Ask rewarded");

		adsManager.Rewarded();
	}
}
