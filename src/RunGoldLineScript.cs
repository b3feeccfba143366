/*
 * Keeps a pool of ten gold pickups under this object and lays them out as a straight line or an
 * arch. Each layout first hides every coin by moving it to the world origin and disabling its
 * collider. It then positions and enables only the coins it uses.
 */
using UnityEngine;

public class RunGoldLineScript : MonoBehaviour
{
	public GameObject gold_prefab;
	GameObject[] all_gold;
	Transform[] gold_transform;
	Collider[] all_collider;
	public float offset = 2;

	void Awake()
	{
		// The pool size is fixed at ten, and every layout indexes into these three parallel arrays
		// by the same index.
		all_gold = new GameObject[10];
		gold_transform = new Transform[10];
		all_collider = new Collider[10];

		for (int i = 0; i < all_gold.Length; i ++) 
		{
			all_gold[i] = Instantiate(gold_prefab,Vector3.zero,Quaternion.identity) as GameObject;
			all_gold[i].transform.parent = transform;

			gold_transform[i] = all_gold[i].transform;
			gold_transform[i].position = Vector3.zero;
			all_collider[i] = all_gold[i].GetComponent<Collider>();
		}
	}

	// Use this for initialization
	void Start () 
	{
	}

	public void hide_all()
	{
		foreach (Transform trans in gold_transform) 
		{
			trans.position = Vector3.zero;
		}

		foreach (Collider coll in all_collider) 
		{
			coll.enabled = false;
		}
	}

	public void aff_line_gold(int nbr_gold)
	{
		hide_all ();

		int index_gold;
		index_gold = 0;

		// Up to five coins go in one column along local z, spaced offset apart. Larger counts go
		// in side-by-side pairs at x -0.6 and 0.6.
		if (nbr_gold <= 5) 
		{
			while (nbr_gold>0) 
			{
				gold_transform[index_gold].localPosition = new Vector3(0,0,offset*index_gold);
				all_collider[index_gold].enabled = true;
				index_gold ++;
				nbr_gold --;
			}
		}
		else
		{
			// Each pass places two coins at the same depth, offset*index/2, and lowers nbr_gold by
			// two. With offset 2 and six coins, the pairs sit at z 0, 2 and 4.
			while (nbr_gold>0) 
			{
				gold_transform[index_gold].localPosition = new Vector3(-0.6f,0,offset*index_gold/2);
				all_collider[index_gold].enabled = true;
				index_gold ++;
				gold_transform[index_gold].localPosition = new Vector3(0.6f,0,offset*(index_gold-1)/2);
				all_collider[index_gold].enabled = true;
				index_gold ++;
				nbr_gold -= 2;
			}
		}
	}

	public void aff_circle_gold(int nbr_gold)
	{
		hide_all ();

		// The requested count only chooses the layout: five or fewer shows exactly five coins, and
		// more shows all ten.
		if (nbr_gold <= 5) 
		{
			// Heights 1, 1.7, 2.2, 1.7 and 1 over z -4.2 to 4.2 form an arch that peaks at the
			// middle coin.
			show_this_gold (gold_transform [0], new Vector3 (0, 1f, -4.2f));
			show_this_gold (gold_transform [1], new Vector3 (0, 1.7f, -2));
			show_this_gold (gold_transform [2], new Vector3 (0, 2.2f, 0));
			show_this_gold (gold_transform [3], new Vector3 (0, 1.7f, 2));
			show_this_gold (gold_transform [4], new Vector3 (0, 1f, 4.2f));
			
			all_collider [0].enabled = true;
			all_collider [1].enabled = true;
			all_collider [2].enabled = true;
			all_collider [3].enabled = true;
			all_collider [4].enabled = true;
		}

		else
		{
			show_this_gold (gold_transform [0], new Vector3 (0.6f, 1f, -4.2f));
			show_this_gold (gold_transform [1], new Vector3 (0.6f, 1.7f, -2));
			show_this_gold (gold_transform [2], new Vector3 (0.6f, 2.2f, 0));
			show_this_gold (gold_transform [3], new Vector3 (0.6f, 1.7f, 2));
			show_this_gold (gold_transform [4], new Vector3 (0.6f, 1f, 4.2f));
			
			show_this_gold (gold_transform [5], new Vector3 (-0.6f, 1f, -4.2f));
			show_this_gold (gold_transform [6], new Vector3 (-0.6f, 1.7f, -2));
			show_this_gold (gold_transform [7], new Vector3 (-0.6f, 2.2f, 0));
			show_this_gold (gold_transform [8], new Vector3 (-0.6f, 1.7f, 2));
			show_this_gold (gold_transform [9], new Vector3 (-0.6f, 1f, 4.2f));
			
			all_collider [0].enabled = true;
			all_collider [1].enabled = true;
			all_collider [2].enabled = true;
			all_collider [3].enabled = true;
			all_collider [4].enabled = true;
			all_collider [5].enabled = true;
			all_collider [6].enabled = true;
			all_collider [7].enabled = true;
			all_collider [8].enabled = true;
			all_collider [9].enabled = true;
		}
	}


	void show_this_gold(Transform go, Vector3 pos)
	{
		go.localPosition = pos;
	}

	
}
