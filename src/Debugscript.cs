/*
 * Shows the given purchase debug text on the assigned label.
 */
using UnityEngine;

public class Debugscript : UnityEngine.MonoBehaviour
{
	public UILabel debuglabel;


	void Start () {}
	
	void Update () {}


public void debug_purchase(string str){
	debuglabel.text = str;
}


}
