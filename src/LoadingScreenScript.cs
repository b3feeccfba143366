/*
 * Loads the scene named level in the background and mirrors its progress, a value from 0 to 1, on
 * a slider.
 */
using UnityEngine;
using System.Collections;

public class LoadingScreenScript : MonoBehaviour 
{
	private AsyncOperation async;
	public UISlider loading;
	private float new_value;
	
	//--------------------------------------------------
	void Awake()
	{
	}

	//--------------------------------------------------
	// Use this for initialization
	IEnumerator Start () 
	{
		// Start runs as a coroutine and sets async before its first yield, so Update can read its
		// progress.
		System.GC.Collect();
		async = Application.LoadLevelAsync("level");
		yield return async;
	}
	
	//--------------------------------------------------
	// Update is called once per frame
	void Update () 
	{
		loading.value = async.progress;
	}
	
}
