/*
 * Holds the bell game score and keeps its label in step. add_score adds 50 unless finish is set.
 * Once the score passes 500 while the tutorial flag is 0, the flag is saved as 1, and Awake hides
 * the snow tutorial on later runs.
 */
using UnityEngine;

public class BellPanelGameScript : UnityEngine.MonoBehaviour
{
	public UILabel score;

public bool finish;

int nbr_score;

public int my_nbr_score{
	get{
		return nbr_score;
	}
}
public GameObject tutorial_snow;
int tuto_snow;
    void Awake(){
	
	tuto_snow = PlayerPrefs.GetInt("tuto_snow",0);
	if(tuto_snow == 1){
		tutorial_snow.SetActive(false);
	}
    }
	void Start () {}
	public void close_tutorial(){
		tutorial_snow.SetActive(false);
	}
	public void set_score(int new_value){
		nbr_score = new_value;
		score.text = nbr_score+"";
	}
	public int get_score(){
		return nbr_score;
	}
	public void add_score()
	{
		if(!finish){
			nbr_score+=50;
			score.text = nbr_score+"";
			if(tuto_snow == 0){
				if(nbr_score > 500){
					PlayerPrefs.SetInt("tuto_snow", 1);
				}
			}
		}
	}

}
