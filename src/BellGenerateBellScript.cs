/*
 * Keeps a pool of eight bells under this transform. reset_pos activates the first 8 − difficulty
 * of them, stacks them evenly from −4.2 to +4.2 in local y and gives each a random x, centering
 * the first bell when first_one is set. When the kitten leaves this trigger going upward, new_pos
 * waits eight seconds, moves the whole group up 80 units and lays it out again. show_all cancels a
 * pending move and reactivates every pooled bell.
 */
using UnityEngine;
using System.Collections;

public class BellGenerateBellScript : UnityEngine.MonoBehaviour
{
public GameObject prefab_bell;

public BellScript[] all_bell;

public int difficulty;
bool can_move = true;
float offset = 0.84f;

float starting_pos = -4.2f;
public bool first_one;

int pos_difficulty;

    void Awake()
    {

        all_bell = new BellScript[8];
        for(int i = 0; i < all_bell.Length;i++)
        {
            GameObject tmp = Instantiate(prefab_bell) as GameObject;
            all_bell[i] = tmp.GetComponent<BellScript>();
            all_bell[i].gameObject.SetActive(false);
            if(i == 0){
                all_bell[i].gameObject.name = "first";
            }
            tmp.transform.parent = transform;

        }

    }
    void Start()
    {
        reset_pos();
    }

    void reset_pos(){

        float yPos = starting_pos;
        // The 8.4 total height is split over the gaps: difficulty 0 gives 8.4/7 = 1.2, and
        // difficulty 4 gives 8.4/3 = 2.8. The divisor reaches zero at difficulty 7, and new_pos
        // caps difficulty at 4.
        offset = starting_pos * -1 *2 / (all_bell.Length-1-difficulty);
        for(int i =0; i < all_bell.Length-difficulty;i++){
            all_bell[i].gameObject.SetActive(true);
            float x = Random.Range(-5f, 5f);
            if(i == 0 && first_one){
                all_bell[i].transform.localPosition = new Vector3(0, yPos + i * offset, 0);
            }else{
                all_bell[i].transform.localPosition = new Vector3(x, yPos + i * offset, 0);
            }
        }
    }

    public void show_all(){
        Debug.Log("###");
        can_move = true;
        // The string form of StopCoroutine works here because new_pos is started by name.
        StopCoroutine("new_pos");
        foreach(BellScript bell in all_bell){
            bell.gameObject.SetActive(true);
        }
    }
    void OnTriggerExit(Collider other){
        if(other.tag == "kitten" && can_move == true){
            // Only an exit above this object counts. can_move blocks a second start until the move
            // has run.
            if(other.transform.position.y > transform.position.y){
                Debug.Log("name"+ gameObject.name);
                can_move = false;
                StartCoroutine("new_pos");
            }

        }
    }

  IEnumerator new_pos(){
      yield return new WaitForSeconds(8);
      can_move =true;
      pos_difficulty++;
      // difficulty rises on the 3rd, 6th and 9th move.
      if(pos_difficulty % 3 == 0){
          difficulty ++;
      }
      if(difficulty > 4){
          difficulty = 4;
      }
      transform.position += new Vector3(0, 80, 0);
     reset_pos();
  }

}
