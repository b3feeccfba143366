/*
 * Shows the run's score and gold on two labels. The score rises by one every frame until finish is
 * set, so it depends on how long the run lasts and on the frame rate; gold rises only through
 * add_gold. Both values can be read through my_score and my_gold.
 */
using UnityEngine;

public class RunPanelGameScript : MonoBehaviour {

	public UILabel score;
	public UILabel gold;
	private int nbr_score;
	private int nbr_gold;
	public bool finish;
	
	// Use this for initialization
	void Start () {
		gold.text=""+nbr_gold;
	}
	
	// Update is called once per frame
	void Update () {
	   if(!finish){
		 nbr_score++;
	     score.text=""+nbr_score;
	   }
	}
	
	public int my_score{
		get{return nbr_score;}
	}
	public int my_gold{
		get{return nbr_gold;}
	}
	
	public void add_gold(){
		nbr_gold++;
		gold.text=""+nbr_gold;
	}
}
