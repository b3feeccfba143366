// Stand-in for NGUI's NGUITools: the two helpers the game calls, passed on to the engine.
using UnityEngine;

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		go.SetActive(state);
	}

	public static void DestroyImmediate(Object obj)
	{
		Object.DestroyImmediate(obj);
	}
}
