/*
 * Runs a three-reel slot machine that costs one star per spin and grants a reward when all three
 * reels show the same item. Start_game picks the outcome up front through define_line, then the
 * stop_at coroutine lets the reels spin freely for two seconds before setting stop_items. After
 * that, Update slows each reel in turn, and check_items halts it when the chosen item's strip
 * lines up. Reel 2 only stops after reel 1, and reel 3 only after reel 2. When reel 3 halts,
 * Victory pays out if the drawn line was a triple.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PanelGameCasinoScript : MonoBehaviour {

	//------------------------->START
	public enum items {jeton, moustache, gold_low, hat, gold_high, food, emeraude_low, baseball, emeraude_high, poop};
	public Transform[] transformItems;
	/// <summary>
	/// Six strips, two per reel: 0/1, 2/3 and 4/5. The second strip of each pair trails the first
	/// by 660 units.
	/// </summary>
	public Transform[] allItems;
	//SOUNDS
	public AudioSource[]	all_spin;
	public AudioClip 		valid_sound;
	public AudioClip 		applause_sound;
	public AudioClip 		victory_sound;
	//PANEL
	public TweenScale panel_buy;
	public ParticleSystem artifice_particles;
	//PRIVATE
	private bool stop = true;
	private bool win;
	private bool stop_items;
	private FadingScript fadingScript;
	private bool loading;
	private bool launch_2;
	private bool launch_3;
	//vitesse
	public float speed_2=10;
	public float speed_1=10;
	public float speed_3=10;
	/// <summary>
	/// Multiplies Time.deltaTime in the Lerp that slows each reel, so a larger value slows the
	/// reels sooner.
	/// </summary>
	public float speed_decrease=1;
	//vecteur down
	private 	Vector3 vectorDown;
	//items
	private items[] line_items;
	//------------------------->SETTINGS
	private GameSettingsScript settings;
	/// <summary>
	/// Spin counter toward the twelve-spin task, kept in PlayerPrefs under "played_star" so it
	/// survives restarts.
	/// </summary>
	private int played_star;
	//------------------------->UPDATE
	void Awake(){
		//SETTINGS
		if (GameObject.Find ("_GameSettings")) {
			// settings stays null when "_GameSettings" is absent. Start_game and Victory read it
			// without a check.
			settings=GameObject.Find ("_GameSettings").GetComponent<GameSettingsScript> ();
		}
		//SET VECTOR DOWN
		vectorDown = new Vector3 (0,-1,0);
		//FADING
		fadingScript=this.GetComponent<FadingScript>();
		//LINE 1
		line_items=new items[3];

		//PLAYED
		played_star=PlayerPrefs.GetInt("played_star",0);
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		//ITEMS
		if (!stop) {
			// Moves the first strip down, then keeps the partner strip exactly 660 away on
			// whichever side it is, so the two strips always cover the reel window.
			allItems[0].localPosition += vectorDown*speed_1*Time.deltaTime;
			//ITEM 2	
			if (allItems[0].localPosition.y<allItems[1].localPosition.y){
				allItems[1].localPosition=new Vector3(0,allItems[0].localPosition.y+660,0);
			}else if (allItems[0].localPosition.y>allItems[1].localPosition.y){
				allItems[1].localPosition=new Vector3(0,allItems[0].localPosition.y-660,0);
			}
				
			allItems[2].localPosition += vectorDown*speed_2*Time.deltaTime;		
			//ITEM 4	
			if (allItems[2].localPosition.y<allItems[3].localPosition.y){
				allItems[3].localPosition=new Vector3(0,allItems[2].localPosition.y+660,0);
			}else if (allItems[2].localPosition.y>allItems[3].localPosition.y){
				allItems[3].localPosition=new Vector3(0,allItems[2].localPosition.y-660,0);
			}
			
			allItems[4].localPosition += vectorDown*speed_3*Time.deltaTime;		
			//ITEM 6	
			if (allItems[4].localPosition.y<allItems[5].localPosition.y){
				allItems[5].localPosition=new Vector3(0,allItems[4].localPosition.y+660,0);
			}else if (allItems[4].localPosition.y>allItems[5].localPosition.y){
				allItems[5].localPosition=new Vector3(0,allItems[4].localPosition.y-660,0);
			}
			
			// Wraps a strip that drops below -198 to 1122. The jump is 1320, which is twice the
			// 660 strip spacing.
			if (allItems[0].localPosition.y<-198)
				allItems[0].localPosition=new Vector3(0,1122,0);
			if (allItems[1].localPosition.y<-198)
				allItems[1].localPosition=new Vector3(0,1122,0);
			if (allItems[2].localPosition.y<-198)
				allItems[2].localPosition=new Vector3(0,1122,0);
			if (allItems[3].localPosition.y<-198)
				allItems[3].localPosition=new Vector3(0,1122,0);
			if (allItems[4].localPosition.y<-198)
				allItems[4].localPosition=new Vector3(0,1122,0);
			if (allItems[5].localPosition.y<-198)
				allItems[5].localPosition=new Vector3(0,1122,0);
			
		}
		//-------------------------STOP ITEMS
		if (stop_items) {
			//STOP FIRST LINE
			if (speed_1!=0){
				// Lerp eases toward 250, never toward 0. With speed 1500, deltaTime 0.02 and
				// speed_decrease 1, the next speed is 1500+(250-1500)*0.02=1475. Only check_items
				// sets it to exactly 0.
				speed_1=Mathf.Lerp(speed_1,250f,Time.deltaTime*speed_decrease);
				//
				if (speed_1<350){
					launch_2=true;
					// Called every frame once the reel is below 350, until the target item reaches
					// the window.
					check_items(line_items[0],0,1);
				}
			}else if (speed_1==0){
				//check items
				if (pos_reference(allItems[0].localPosition.y)!=-1){
					allItems[0].localPosition=new Vector3(0,pos_reference(allItems[0].localPosition.y),0);
				}
				//check items
				if (pos_reference(allItems[1].localPosition.y)!=-1){
					allItems[1].localPosition=new Vector3(0,pos_reference(allItems[1].localPosition.y),0);
				}
			}
			
			//STOP SECOND LINE
			if (launch_2){
				speed_2=Mathf.Lerp(speed_2,250f,Time.deltaTime*speed_decrease);
				//
				if (speed_2<350){
					launch_3=true;
					// Reel 2 only looks for its item after reel 1 has stopped, so the reels halt
					// left to right.
					if (speed_1==0)
						check_items(line_items[1],2,3);
				}
			}
			
			if (speed_2==0){
				//check items
				if (pos_reference(allItems[2].localPosition.y)!=-1){
					allItems[2].localPosition=new Vector3(0,pos_reference(allItems[2].localPosition.y),0);
				}
				//check items
				if (pos_reference(allItems[3].localPosition.y)!=-1){
					allItems[3].localPosition=new Vector3(0,pos_reference(allItems[3].localPosition.y),0);
				}
				launch_2=false;
			}

			if (launch_3){
				speed_3=Mathf.Lerp(speed_3,250f,Time.deltaTime*speed_decrease);
				// Reel 3 waits for reel 2 to be fully stopped before it can halt.
				if (speed_3<350 && speed_2==0 ){
					check_items(line_items[2],4,5);
				}
			}
				
			if (speed_3==0){
				//check items
				if (pos_reference(allItems[4].localPosition.y)!=-1){
					allItems[4].localPosition=new Vector3(0,pos_reference(allItems[4].localPosition.y),0);
				}
				//check items
				if (pos_reference(allItems[5].localPosition.y)!=-1){
					allItems[5].localPosition=new Vector3(0,pos_reference(allItems[5].localPosition.y),0);
				}
				launch_3=false;
				// Clearing stop_items ends the slow-down phase. stop was already set true by
				// check_items when all three speeds reached 0, so a new spin can start.
				stop_items=false;
				
				if (win){
					Victory();
				}
			}
		}
		// Escape leaves the scene at any time, even mid-spin.
		if (Input.GetKey (KeyCode.Escape)) {
			go_back_home();
		}				
	}
	public void Victory(){
		AudioSource.PlayClipAtPoint(victory_sound,Vector3.zero);
		artifice_particles.Play();
		// On a win all three slots hold the same item, so only slot 0 decides the reward. For
		// example, gold_high adds 7000 gold.
		if (line_items[0]==items.baseball){
			settings.set_item_active(GameSettingsScript.items.wool,2);
		}else if (line_items[0]==items.emeraude_high){
			settings.emerald+=50;
		}else if (line_items[0]==items.emeraude_low){
			settings.emerald+=3;
		}else if (line_items[0]==items.food){
			settings.set_item_active(GameSettingsScript.items.food,8);
		}else if (line_items[0]==items.gold_high){
			settings.gold+=7000;
		}else if (line_items[0]==items.gold_low){
			settings.gold+=500;
		}else if (line_items[0]==items.hat){
			// hat and moustache set these PlayerPrefs flags to 1 instead of changing settings.
			PlayerPrefs.SetInt("all_stuff_10",1);
		}else if (line_items[0]==items.jeton){
			settings.star+=1;
		}else if (line_items[0]==items.moustache){
			PlayerPrefs.SetInt("all_stuff_17",1);
		}else if (line_items[0]==items.poop){
			settings.set_item_active(GameSettingsScript.items.poop,22);
		}
	}
	/// <summary>
	/// Returns the exact slot height for a position inside one of the tolerance windows, or -1 when
	/// the position is in none. For example, 3 is inside (-10, 6) and returns 0. Callers snap the
	/// strip only when the result is not -1.
	/// </summary>
	public int pos_reference(float curr_pos){
		if (curr_pos>(-66-10) && curr_pos<(-66+6)){
			return -66;
		}else if (curr_pos>(0-10) && curr_pos<(0+6)){
			return 0;
		}else if (curr_pos<(66+10) && curr_pos>(66-6)){
			return 66;
		}else if ((curr_pos>(132-6) && curr_pos<(132+10))){
			return 132;
		}else if ((curr_pos>(204-4) && curr_pos<(204+4))){
			return 198;
		}else if ((curr_pos>(268-6) && curr_pos<(268+6))){
			return 264;
		}else if ((curr_pos>(334-6) && curr_pos<(334+6))){
			return 330;
		}else if ((curr_pos>(400-6) && curr_pos<(400+6))){
			return 396;
		}else if ((curr_pos>(466-6) && curr_pos<(466+6))){
			return 462;
		}else if ((curr_pos>(530-8) && curr_pos<(530+8))){
			return 528;
		}
		return -1;
	}
	//------------------------->START GAME
	public void Start_game(){
		// Ignored while the reels are still moving, because stop stays false until all three reels
		// halt.
		if (stop){
			if (settings.star>0){
				//PLAYED
				played_star++;
				// The twelfth paid spin validates the task and resets the stored counter to 0. A
				// stored 11 becomes 12, which fires the task.
				if (played_star>=12){
					TaskScript.valid_task(TaskScript.list_task.slots_machine_12);
					played_star=0;
					PlayerPrefs.SetInt("played_star",0);
				}else{
					PlayerPrefs.SetInt("played_star",played_star);
				}
				//***************
				settings.star-=1;
				//SOUNDS
				all_spin[0].Play();
				all_spin[1].Play();
				all_spin[2].Play();
				//**********
				win=false;
				// The result is decided here, before any reel moves. The spin animation only
				// steers the reels onto it.
				define_line();
				//stop items
				stop_items=false;
				launch_2=false;
				launch_3=false;
				// All three reels restart at 1500. This is well above the 350 threshold, which
				// keeps check_items from running until the slow-down has taken effect.
				speed_1=1500;
				speed_2=1500;
				speed_3=1500;
				StartCoroutine(stop_at());
			}else{
				// With no stars left, the buy panel opens instead of a spin.
				panel_buy.PlayForward();
			}
		}
	}
	//------------------------->DEFINE LINE
	private void define_line(){
		// Draws from 0 to 9999. Branches are checked in order, so shared edges such as 2500 go to
		// the earlier branch (jeton). Values 750–999 and anything above 4400 other than 1337 fall
		// through to a losing line.
		int alea=Random.Range(0,10000);

		// A single value out of 10000 gives the emeraude_high triple.
		if (alea==1337){
			triple_item(items.emeraude_high);
		//TRIPLE
		}else if (alea>=0 && alea<=749){
			//FOOD(POO)
			if (alea>=0 && alea<=249){
				triple_item(items.food);
			//BASEBALL(BASEBALL)
			}else if (alea>=250 && alea<=499){
				triple_item(items.baseball);
			//POOP
			}else if (alea>=500 && alea<=749){
				triple_item(items.poop);
			}
		//JETON
		}else if (alea>=1000 && alea<=2500){
			triple_item(items.jeton);
		}else if (alea>=2500 && alea<=3000){
			triple_item(items.emeraude_low);
		//GOLD
		}else if (alea>=3000 && alea<=4000){
			triple_item(items.gold_low);
		}else if (alea>=4000 && alea<=4100){
			triple_item(items.gold_high);
		}else if (alea>=4100 && alea<=4200){
			triple_item(items.moustache);
		}else if (alea>=4200 && alea<=4300){
			triple_item(items.hat);
		}else if (alea>=4300 && alea<=4400){
			triple_item(items.emeraude_low);
		}else{
			Loose_line();
		}
	}
	/// <summary>
	/// Slots 0 and 1 are independent and may match. Slot 2 is redrawn until it differs from slot 0,
	/// so the line can never be a triple.
	/// </summary>
	private void Loose_line(){
		line_items[0]=return_one_item();
		line_items[1]=return_one_item();
		items tmp=line_items[0];
		while (tmp==line_items[0])
			tmp=return_one_item();
		line_items[2]=tmp;
	}
	//------------------------->RANDOM
	private items return_one_item(){
		// Each of the 10 values maps to one item, so every item has an equal chance. The initial
		// baseball is only a default.
		int alea=Random.Range(0,10);
		items result=items.baseball;
		if (alea==0){
			result=items.baseball;
		}
		if (alea==1){
			result=items.emeraude_high;
		}
		if (alea==2){
			result=items.emeraude_low;
		}
		if (alea==3){
			result=items.food;
		}
		if (alea==4){
			result=items.gold_high;
		}
		if (alea==5){
			result=items.gold_low;
		}
		if (alea==6){
			result=items.hat;
		}
		if (alea==7){
			result=items.jeton;
		}
		if (alea==8){
			result=items.moustache;
		}
		if (alea==9){
			result=items.poop;
		}
		return result;
	}
	//------------------------->TRIPLE FUNCTION
	private void triple_item(items tmp){
		line_items[0]=tmp;
		line_items[1]=tmp;
		line_items[2]=tmp;
		// Marks the spin as a win, which Update checks once reel 3 stops.
		win=true;
	}
	//------------------------->
	IEnumerator stop_at(){
		// Reels start moving at once, and stop_items arms the slow-down two seconds later.
		stop=false;
		yield return new WaitForSeconds(2);
		stop_items=true;
	}
	//------------------------->UPDATE
	private void check_out_screen(Transform items_t){
		// Applies the same -198 to 1122 wrap that Update performs inline for each strip.
		if (items_t.localPosition.y<-198)
			items_t.localPosition=new Vector3(0,1122,0);
	}
	//------------------------->CHECK ITEM TOUCHE FLECHE
	private void check_items(items i,int a,int b){
		//Jetons (0)
		bool result=false;
		if (i==items.jeton){
			// Each item has a slot height spaced 66 apart, starting at -66 for jeton. It matches
			// when either strip of the reel (a or b) is within about ±6 of that height.
			if ((allItems[a].localPosition.y>(-66-6) && allItems[a].localPosition.y<(-66+6)) || (allItems[b].localPosition.y >(-66-6) && allItems[b].localPosition.y<(-66+6)))
				result=true;
		}
		//Moustache (1)
		else if (i==items.moustache){
			if ((allItems[a].localPosition.y>(0-6) && allItems[a].localPosition.y<(0+6)) || (allItems[b].localPosition.y >(0-6) && allItems[b].localPosition.y<(0+6)))
				result=true;
		}
		//Gold_low (2)
		else if (i==items.gold_low){
			if ((allItems[a].localPosition.y>(66-6) && allItems[a].localPosition.y<(66+6)) || (allItems[b].localPosition.y >(66-6) && allItems[b].localPosition.y<(66+6)))
				result=true;;
		}
		//Hat (3)
		else if (i==items.hat){
			if ((allItems[a].localPosition.y>(132-6) && allItems[a].localPosition.y<(132+6)) || (allItems[b].localPosition.y >(132-6) && allItems[b].localPosition.y<(132+6)))
				result=true;
		}
		//Gold_high (4)
		else if (i==items.gold_high){
			if ((allItems[a].localPosition.y>(198-6) && allItems[a].localPosition.y<(198+6)) || (allItems[b].localPosition.y >(198-6) && allItems[b].localPosition.y<(198+6)))
				result=true;
		}
		//Food(POO) (5)
		else if (i==items.food){
			if ((allItems[a].localPosition.y>(265-7) && allItems[a].localPosition.y<(265+7)) || (allItems[b].localPosition.y >(265-7) && allItems[b].localPosition.y<(265+7)))
				result=true;
		}
		//Emeraude_low (6)
		else if (i==items.emeraude_low){
			if ((allItems[a].localPosition.y>(330-6) && allItems[a].localPosition.y<(330+6)) || (allItems[b].localPosition.y >(330-6) && allItems[b].localPosition.y<(330+6)))
				result=true;
		}
		//Baseball (7)
		else if (i==items.baseball){
			if ((allItems[a].localPosition.y>(396-6) && allItems[a].localPosition.y<(396+6)) || (allItems[b].localPosition.y >(396-6) && allItems[b].localPosition.y<(396+6)))
				result=true;
		}
		//Emeraude_high (8)
		else if (i==items.emeraude_high){
			if ((allItems[a].localPosition.y>(462-6) && allItems[a].localPosition.y<(462+6)) || (allItems[b].localPosition.y >(462-6) && allItems[b].localPosition.y<(462+6)))
				result=true;
		}
		//Poop (9)
		else if (i==items.poop){
			// The poop window is slightly narrower on strip a (−5) than on strip b (−6).
			if ((allItems[a].localPosition.y>(528-5) && allItems[a].localPosition.y<(528+6)) || (allItems[b].localPosition.y >(528-6) && allItems[b].localPosition.y<(528+6)))
				result=true;
		}
		//***************
		if (result){
			//STOP
			if (a==0){speed_1=0;all_spin[0].Stop();}
			if (a==2){speed_2=0;all_spin[1].Stop();}
			if (a==4){speed_3=0;all_spin[2].Stop();}
			AudioSource.PlayClipAtPoint(valid_sound,Vector3.zero);
		}
		//***************
		if (speed_1==0 && speed_2==0 && speed_3==0){
			// Once all three reels are at 0, the free-spin movement in Update halts and Start_game
			// accepts a new spin.
			stop=true;
		}
	}
	//------------------------->GO BACKHOME
	public void go_back_home(){
		//************
		if (!loading){
			// The loading flag makes repeated Escape presses or button calls start only one fade.
			loading=true;
			StartCoroutine(launch_home());
		}
		//************
	}
	IEnumerator launch_home(){
		// BeginFade returns how long the fade lasts, and the scene load waits that long so the
		// fade can finish first.
		float fadetime =fadingScript.BeginFade(1);
		yield return new WaitForSeconds(fadetime);
		Application.LoadLevel("level");
	}
	//------------------------->ACTIF PANEL BUY
	public void Close_panel_buy(){
		panel_buy.PlayReverse();
	}
}
