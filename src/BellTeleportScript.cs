/*
 * A Player entering an active trigger is moved to the partner's x, keeping its own y and z. The
 * partner is switched off so the arrival does not send the player back, and it switches on again
 * when the player leaves it.
 */
using UnityEngine;

public class BellTeleportScript : UnityEngine.MonoBehaviour
{
public BellTeleportScript to;
public bool active = true;
	void Start () {}
	void Update () {}

    void OnTriggerEnter(Collider other){
        if(other.tag == "Player"){
            if(active){
                to.active = false;
            Vector3 posTo = to.transform.position;
            posTo.z = other.transform.position.z;
            posTo.y = other.transform.position.y;
            other.transform.position = posTo;
            }
            
        }
    }
    void OnTriggerExit(Collider other){
        
        if(other.tag == "Player"){
                active = true;
        }
    }
}
