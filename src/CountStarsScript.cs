/*
 * Refresh reads the saved "star" count. If it is positive, this object is shown with the number;
 * otherwise the object is hidden.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class CountStarsScript : UnityEngine.MonoBehaviour
{
	public UILabel label_nbr;
	int nbr_star; 
	GameObject go;
	void Awake () {
		go = GetComponent<Transform>().gameObject;
	}
	void Start () {
	
	}
	public void Refresh(){
		nbr_star = ObscuredPrefs.GetInt("star",0);
		if(nbr_star>0){
			go.SetActive(true);
			label_nbr.text = nbr_star+"";
		}else{
			go.SetActive(false);
		}
	}
	void Update () {
	
	}
}
