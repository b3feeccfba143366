/*
 * Shows loader while this object is inactive and hides it while active.
 */
using UnityEngine;

public class LoaderScript : MonoBehaviour 
{
	public GameObject loader;
	
	void OnDisable()
	{
		loader.SetActive(true);
	}
	
	void OnEnable()
	{
		loader.SetActive(false);
	}
}
