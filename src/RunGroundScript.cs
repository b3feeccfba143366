/*
 * Keeps pooled obstacle and gold-line objects as children of the ground and lays out a fresh
 * random pattern of them each time change_pos_cube is called. Awake creates every pool once (20
 * walls, 10 jumps, 10 slides, 10 gold lines) and parks them through desactive_all. Each layout
 * call first parks everything again and resets the pos_ counters, then the put_ methods take the
 * next free slot of each pool in order. Outside a tutorial area, each layout also tightens
 * spacing, speeds up the camera and raises the gold count, so later patterns are harder.
 */
using UnityEngine;

public class RunGroundScript : MonoBehaviour {

	public GameObject wall_prefab;
	public GameObject jump_prefab;
	public GameObject slide_down_prefab;
	public bool cube_at_start;
	public float distance_element=0.1f;
	public GameObject line_gold_prefab;
	public RunCameraScript camera_script;
	public bool tutorial_area;
	
	private RunGoldLineScript[] all_line;
	private GameObject[] all_wall;
	private GameObject[] all_jump;
	private GameObject[] all_slide;
	private Transform[] wall_transform;
	private Transform[] jump_transform;
	private Transform[] slide_transform;
	private Transform[] gold_transform;
	private Collider[] wall_collider;
	private Collider[] jump_collider;
	private Collider[] slide_collider;
	
	private int pos_wall;
	private int pos_jump;
	private int pos_slide;
	private int pos_line;
	private int difficulty=1;
	private int nbr_gold=3;
	
	private GameSettingsScript settings;
	private int tutorial;
    // Use this for initialization
    void Awake () {
      // The camera and settings are found by scene object name, so any camera_script set in the
      // inspector is replaced here.
      camera_script= GameObject.Find("Main Camera").GetComponent<RunCameraScript>();
      settings= GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();
     
      tutorial= settings.tuto_run;
		// When settings.tuto_run is 1, a ground marked as a tutorial area is treated as a normal
		// one and gets random obstacles.
		if(tutorial_area && tutorial==1)
		{
			tutorial_area=false;
		}
		
		all_wall= new GameObject[20];
		wall_transform= new Transform[20];
		wall_collider= new Collider[20];
		for(int i=0; i<all_wall.Length; i++){
			// Each pooled object is parented to the ground so that the localPosition values set by
			// the put_ methods are relative to it.
			all_wall[i]= Instantiate(wall_prefab) as GameObject;
			all_wall[i].transform.parent = this.transform;
			wall_transform[i]=all_wall[i].transform;
			wall_collider[i]=all_wall[i].GetComponent<Collider>();
		}
		
		all_jump= new GameObject[10];
		jump_transform= new Transform[10];
		jump_collider= new Collider[10];
		for(int i=0; i<all_jump.Length; i++){
			all_jump[i]= Instantiate(jump_prefab) as GameObject;
			all_jump[i].transform.parent = this.transform;
			jump_transform[i]=all_jump[i].transform;
			jump_collider[i]=all_jump[i].GetComponent<Collider>();
		}
		
		all_slide= new GameObject[10];
		slide_transform= new Transform[10];
		slide_collider= new Collider[10];
		for(int i=0; i<all_jump.Length; i++){
			all_slide[i]= Instantiate(slide_down_prefab) as GameObject;
			all_slide[i].transform.parent = this.transform;
			slide_transform[i]=all_slide[i].transform;
			slide_collider[i]=all_slide[i].GetComponent<Collider>();
		}
		
		all_line= new RunGoldLineScript[10];
		gold_transform= new Transform[10];
		for(int i=0; i<all_line.Length; i++){
			GameObject element= Instantiate(line_gold_prefab) as GameObject;
			all_line[i]=element.GetComponent<RunGoldLineScript>();
			all_line[i].transform.parent = this.transform;
			gold_transform[i]=all_line[i].transform;
		}
		
		// Pooled objects start parked with their colliders off until a layout places them.
		desactive_all();
    }

    // Start is called just before any of the Update methods is called the first time.
    void Start () {
		// Without cube_at_start the ground stays empty until change_pos_cube is called.
		if(cube_at_start){
		change_pos_cube();
		}
    }

    /*******************************************************************/
	/*******     X EQUAL         -0.33       0         0.33      ********/
    /*******************************************************************/
    void desactive_all(){
		desactive_select(wall_transform);
		desactive_select(jump_transform);
		desactive_select(slide_transform);
		desactive_select(gold_transform);
		
		disable_collider(wall_collider);
		disable_collider(slide_collider);
		disable_collider(jump_collider);
		
		pos_wall=0;
		pos_jump=0;
		pos_slide=0;
		pos_line=0;
	}
	void desactive_select(Transform[] list){
		foreach(Transform element in list){
			// Gold lines are only moved here; they have no collider list to switch off.
			element.position=Vector3.zero;
		}
	}
	void disable_collider(Collider[] list){
		foreach(Collider element in list){
			element.enabled=false;
		}
	}
	
	/************** paterne *************
	 *  - 0 mur + portique de mur (wall)
	 *  - saut 
	 *  - glisade 
	 * **************************+********/
	public void change_pos_cube(){
		// Clearing first is what lets each put_ call take slots from index 0 without running past
		// the pool ends.
		desactive_all();
		if(!tutorial_area){
		if(settings){
		  difficulty++;
		}
		// Spacing shrinks by 0.015 per layout but never drops below 0.1; for example, an inspector
		// value of 0.145 becomes 0.13, then 0.115, then 0.1 and stays there.
		distance_element-=0.015f;
		if(distance_element<0.1f){
		   distance_element=0.1f;
		}
		// Camera speed rises by 0.5 per layout and is held at 35 at most.
		camera_script.speed+=0.5f;
		if(camera_script.speed>35){
		   camera_script.speed=35;
		}
		// Gold count starts at 3, so the first layout uses 4, and it stops rising at 10.
		nbr_gold++;
		if(nbr_gold>10){
		   nbr_gold=10;
		}
		// Steps through the ground's local z from -0.5 up to just below 0.4, one obstacle per
		// step; a smaller spacing means more steps and so more obstacles per layout.
		for(float z_pos=-0.5f; z_pos <0.4f; z_pos+=distance_element){
		  // Random.Range with ints excludes 100, so values run from 0 to 99: 0–39 gives a wall
		  // (40%), 40–80 a jump (41%) and 81–99 a slide (19%).
		  int random= Random.Range(0,100);
			if(random <40){
			  put_wall(z_pos);
			}else if(random <=80){
			  put_jump(z_pos);
			}else if(random <=100){
			  put_slide(z_pos);
			}
		  }
		}
	}
	public void valid_tutorial(){
	}
	
	/// <summary>
	/// Places two walls in two different lanes at one z and puts a gold line in the single lane
	/// that is left free. Lanes sit at local x -0.33, 0 and 0.33, and border records which lanes
	/// are blocked.
	/// </summary>
	public void put_wall(float z_pos){
			float x_pos=0;
			int pos= Random.Range(0,3);
			bool[] border= new bool[3];
			if(pos==0){
			  x_pos=-0.33f;
			  border[0]=true;
			}else if(pos==1){
			  x_pos=0;
			  border[1]=true;
			}else if(pos==2){
			  x_pos=0.33f;
			  border[2]=true;
			}
			wall_transform[pos_wall].localPosition= new Vector3(x_pos,22,z_pos);
			wall_collider[pos_wall].enabled=true;
			pos_wall++;
			int difficulty_bonus= Random.Range(0,3);
			// The bonus is forced to 2, so the second wall is always placed.
			difficulty_bonus=2; // for all 
			if(difficulty_bonus==2){
			 difficulty_bonus=Random.Range(0,2);
			 // The exact float comparisons work because x_pos only ever holds one of the three
			 // literals assigned above. Example: first wall in lane 1 (x 0), bonus 0 puts the
			 // second at 0.33, leaving -0.33 for the gold.
			 if(difficulty_bonus==0 && x_pos==0){
			   x_pos=0.33f;
			   border[2]=true;
			 }else if(difficulty_bonus==1 && x_pos==0){
			   x_pos=-0.33f;
			   border[0]=true;
			 }else if(difficulty_bonus==0 && x_pos==0.33f){
			   x_pos=-0.33f;
			   border[0]=true;
			 }else if(difficulty_bonus==1 && x_pos==0.33f){
			   x_pos=0;
			   border[1]=true;
			 }else if(difficulty_bonus==0 && x_pos==-0.33f){
			   x_pos=0.33f;
			   border[2]=true;
			 }else if(difficulty_bonus==1 && x_pos==-0.33f){
			   x_pos=0;
			   border[1]=true;
			 }
			 wall_transform[pos_wall].localPosition= new Vector3(x_pos,22,z_pos);
			 wall_collider[pos_wall].enabled=true;
			 pos_wall++;
			}
			// Exactly two lanes are marked by this point, so only one of these three tests matches
			// and sets the gold line's position.
			if(border[0]==false){
				all_line[pos_line].transform.localPosition= new Vector3(-0.33f,8,z_pos);
			}
			if(border[1]==false){
				all_line[pos_line].transform.localPosition= new Vector3(0f,8,z_pos);
			}
			if(border[2]==false){
				all_line[pos_line].transform.localPosition= new Vector3(0.33f,8,z_pos);
			}
			// Each call uses one gold-line slot and two wall slots.
			all_line[pos_line].aff_line_gold(nbr_gold);
			pos_line++;
			
		}
	
	/// <summary>
	/// Puts a jump obstacle across the centre at y 5 and a circle-style gold line in a random lane
	/// at the same z.
	/// </summary>
	public void put_jump(float z_pos){
	  jump_transform[pos_jump].localPosition= new Vector3(0,5,z_pos);
	   jump_collider[pos_jump].enabled=true;
	  pos_jump++;
	  int random= Random.Range(0,3);
	  if(random==0){
	   all_line[pos_line].transform.localPosition=new Vector3(0.33f,8,z_pos);
	  }else if(random==1){
	   all_line[pos_line].transform.localPosition=new Vector3(0f,8,z_pos);
	  }else if(random==2){
	   all_line[pos_line].transform.localPosition=new Vector3(-0.33f,8,z_pos);
	  }
	   all_line[pos_line].aff_circle_gold(nbr_gold);
	  pos_line++;
	}
	/// <summary>
	/// Slides take no gold line, so pos_line only moves for walls and jumps.
	/// </summary>
	public void put_slide(float z_pos){
	  slide_transform[pos_slide].localPosition= new Vector3(0,27,z_pos);
	  slide_collider[pos_slide].enabled=true;
	  pos_slide++;
	}
}
