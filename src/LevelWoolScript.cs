/*
 * Tracks the tin cans of one wool level. It records each child can's starting pose in Awake, and
 * each time the level is disabled it restores those poses and reactivates the cans. Remove_tin
 * reports each fallen can to the wool game and asks for the next level when the count reaches
 * zero.
 */
using UnityEngine;

public class LevelWoolScript : MonoBehaviour 
{
	private TinCanScript[] all_tin_can;
	private Vector3[] save_pos;
	private Quaternion[] save_rot;
	private int count;
	private WoolGameScript woolGameScript;
	
	void Awake()
	{
		woolGameScript = GameObject.Find("Wool_game").GetComponent<WoolGameScript>();
		
		all_tin_can = GetComponentsInChildren<TinCanScript>();
		
		save_pos = new Vector3[all_tin_can.Length];
		save_rot = new Quaternion[all_tin_can.Length];
		
		for(int i=0; i < all_tin_can.Length; i++)
		{
			save_pos[i] = all_tin_can[i].transform.position;
			save_rot[i] = all_tin_can[i].transform.rotation;
			all_tin_can[i].levelWoolscript = this;
		}
	}

	//-------------------------------------------
	void OnEnable () 
	{
		// Each enable starts a fresh count equal to the number of cans.
		count = all_tin_can.Length;
	}
	
	//-------------------------------------------
	void OnDisable()
	{
		for(int i=0; i < all_tin_can.Length; i++)
		{
			all_tin_can[i].transform.position = save_pos[i];
			all_tin_can[i].transform.rotation = save_rot[i];
			all_tin_can[i].Active();
		}
	}
	
	//-------------------------------------------
	void Start () 
	{
		
	}
	
	//-------------------------------------------
	void Update () 
	{
		
	}
	
	//----------------------------------------
	public void Remove_tin()
	{
		count --;
		woolGameScript.Add_tin_can_down();
		
		// Only the exact step to zero calls Next_level; further calls take the count below zero
		// without repeating it.
		if(count == 0)
		{
			woolGameScript.Next_level();
		}
	}
}
