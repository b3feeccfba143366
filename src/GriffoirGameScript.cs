/*
 * Runs a colour-tapping minigame. Awake builds a pool of 15 dots that are reused in turn. While
 * playing, Update launches a spawn coroutine whenever its cooldown allows, and each spawn makes
 * the dots come faster and more often. The three colour buttons route through seek_dot, which
 * either scores one dot of that colour inside the hit band or tells the lowest dot of that colour
 * it was missed. Hits fill a slider whose thresholds light three stars. The third star, or three
 * misses after the first star, sets end and runs late_end, which restores the outer panels and
 * passes the gold earned to HandleTouchScript. Start_game must run before play to reset every
 * counter and set isPlaying.
 */
using UnityEngine;
using System.Collections;

public class GriffoirGameScript : MonoBehaviour
{

    public PanelBotScript panel_bot;
    public GameObject panel_top,panel_tutorial,panel_griffoir;
    public GameObject progress_bar;
    public UISlider mySlider;
    public UISprite[] all_sprite_stars;
    /// <summary>
    /// One particle system per star, played by Add_slider when that star fills.
    /// </summary>
    public ParticleSystem[] all_particles;
    /// <summary>
    /// Star widgets shown by late_end: activate() for a star whose sprite is full, Hide() for an
    /// enabled one that is not.
    /// </summary>
    public StarsScript[] all_stars;
    public AudioClip tap_sound;
    public AudioClip star_sound;
    public AudioClip applause_sound;

    public GameObject inside_panel;


    /// <summary>
    /// Indices 0, 1 and 2 are blue, yellow and red, the same order used by all_tween_color,
    /// all_small_explode and all_big_explode.
    /// </summary>
    public Transform[] all_button;
    public TweenColor[] all_tween_color;


    public GameObject prefab_dot;
    public GameObject game_area;
    /// <summary>
    /// Small explosions play for any hit inside the band; big ones play only for the narrower inner
    /// band.
    /// </summary>
    public ParticleSystem[] all_small_explode,all_big_explode;


    /// <summary>
    /// Three hearts. Missed reddens them in order, and Start_game whitens them again.
    /// </summary>
    public UISprite[] all_heart;

    public UILabel gold_label;
    /// <summary>
    /// One gold per hit. It is shown live in gold_label and handed to
    /// HandleTouchScript.bonus_gold_game by late_end.
    /// </summary>
    private int gold_win;

    public float speed_slider=2f;

    //Dot
    private float time_between_dot=1.5f;
    /// <summary>
    /// Cooldown gate. Because StartCoroutine runs add_dot_cour synchronously up to its yield, this
    /// is false before the next Update, so only one spawn coroutine waits at a time.
    /// </summary>
    private bool can_add_dot=true;

    /// <summary>
    /// Start_game sets this to 100, not 60. At 5 per spawn it hits the 300 cap after 40 spawns.
    /// </summary>
    private float dot_speed=60f; // <-   BETWEEN 60 and 300

    /// <summary>
    /// Fixed pool of 15, indexed in step with all_dotScript. A dot still active when its turn comes
    /// round is recoloured and given the new speed in place.
    /// </summary>
    private GameObject[] all_dot;
    private DotScript[] all_dotScript;

    /// <summary>
    /// Slider gain per hit. It is 0.033 until the first star (about 10 hits), halved to 0.0165
    /// until 0.66 (about 20 more hits), then divided by 3 to 0.0055, needing about 62 more hits to
    /// reach 1.
    /// </summary>
    private float add_to_slider=0.033f;


    /// <summary>
    /// Index of the next heart to redden. Reaching 3 ends the game.
    /// </summary>
    private int pos_heart=0;



    private GameSettingsScript settings;

    private int game_level;

    /// <summary>
    /// Creating the pool once here means play only toggles the dots active, never instantiates
    /// them.
    /// </summary>
    void Awake()
    {
        // Needs an object named "_GameSettings" in the scene; without it this line throws.
        settings = GameObject.Find("_GameSettings").GetComponent<GameSettingsScript>();

        //generation of DOT
        all_dot=new GameObject[15];
        all_dotScript = new DotScript[15];
        for (int i = 0; i < all_dot.Length; i++)
        {
            all_dot[i] = (GameObject)Instantiate(prefab_dot);
            all_dot[i].SetActive(false);
            // Reparenting keeps the world scale, so the next line resets localScale to 1 under
            // game_area.
            all_dot[i].transform.parent = game_area.transform;
            all_dot[i].transform.localScale = new Vector3(1f, 1f, 1f);
            all_dotScript[i] = all_dot[i].GetComponent<DotScript>();
            // Back-reference so each dot can reach this script.
            all_dotScript[i].griffoirGameScript = this;
        }
        
        
    }


    void Start()
    {
    }


    // Update is called once per frame
    void Update()
    {

        // isPlaying is cleared only by button_back; a finished game stops spawning through end
        // instead.
        if (isPlaying && can_add_dot && !end)
        {
            StartCoroutine("add_dot_cour");
        }
    }
    private int pos_dot=0;
    private int count=0;
    IEnumerator add_dot_cour()
    {
        // Incremented on every spawn and never read.
        count++;
        // The integer Random.Range excludes its upper bound, so rand is 0, 1 or 2 and exactly one
        // colour branch is taken.
        int rand=Random.Range(0,3);


        if(rand==0)
            all_dotScript[pos_dot].curr_color=DotScript.color_sprite.blue;
        else if(rand==1)
            all_dotScript[pos_dot].curr_color=DotScript.color_sprite.yellow;
        else if(rand==2)
            all_dotScript[pos_dot].curr_color=DotScript.color_sprite.red;


        all_dotScript[pos_dot].speed=dot_speed;

        all_dot[pos_dot].gameObject.SetActive(true);

        
        pos_dot++;
        // Wraps round-robin: after index 14 the next spawn reuses index 0.
        if(pos_dot>=all_dotScript.Length)
            pos_dot=0;

        can_add_dot=false;
        // The delay is shortened and clamped before the wait, so even the first gap after
        // Start_game is 1.46 s, not 1.5.
        time_between_dot-=0.04f;

        dot_speed+=5f;
        if(dot_speed>300f)
            dot_speed=300f;


        if (time_between_dot < 0.3f)
            time_between_dot = 0.3f;


        yield return new WaitForSeconds(time_between_dot);

        // Reopening the gate lets the next Update start another spawn.
        can_add_dot=true;


    }
    /// <summary>
    /// Set by Game_over and cleared by Start_game. While true it blocks spawning, misses and hits.
    /// </summary>
    private bool end=false;
    /// <summary>
    /// Lives are only lost once the first star is full; before that, and after the end, misses cost
    /// nothing.
    /// </summary>
    public void Missed()
    {
                
        if(!end && all_sprite_stars[0].enabled && all_sprite_stars[0].spriteName=="star_full")
        {
            
            // The guard keeps the index inside the three hearts.
            if (pos_heart < 3)
            {
                all_heart[pos_heart].color = Color.red;

            }
            pos_heart++;
            // end is set inside Game_over, so further misses are ignored and Game_over runs only
            // once from here.
            if (pos_heart == 3)
            {
                Game_over();
            }

            
            
        }
    }
    /// <summary>
    /// Hides the outer panels before Start_game shows the minigame panels.
    /// </summary>
    public void Pre_start()
    {
        NGUITools.SetActive(panel_bot.gameObject,false);
        NGUITools.SetActive(panel_top,false);
        NGUITools.SetActive(panel_tutorial,false);
    }
    /// <summary>
    /// Resets every per-game value. Pooled dots and pos_dot are left as they are.
    /// </summary>
    public void Start_game()
    {
        isPlaying=true;
        
        add_to_slider = 0.033f;
        pos_heart = 0;

        end = false;
        time_between_dot = 1.5f;
        dot_speed = 100f;

        gold_win = 0;
        gold_label.text = gold_win + "";

        all_heart[0].color = Color.white;
        all_heart[1].color = Color.white;
        all_heart[2].color = Color.white;

        progress_bar.SetActive(true);
        mySlider.value = 0;


        all_stars[0].gameObject.SetActive(true);
        all_stars[1].gameObject.SetActive(true);
        all_stars[2].gameObject.SetActive(true);


        NGUITools.SetActive(inside_panel, true);
        NGUITools.SetActive(panel_griffoir, true);

        
        // Stars are judged by spriteName, so this reset lets Add_slider award each star again.
        all_sprite_stars[0].spriteName="star_empty";
        all_sprite_stars[1].spriteName="star_empty";
        all_sprite_stars[2].spriteName="star_empty";
        
    }
    private void Game_over()
    {
        end=true;

        // Gameplay freezes at once through end, while late_end waits 1.5 s before leaving the
        // minigame.
        StartCoroutine("late_end");
    }
    IEnumerator late_end()
    {
        yield return new WaitForSeconds(1.5f);
        NGUITools.SetActive(inside_panel, false);
        
        NGUITools.SetActive(panel_bot.gameObject, true);
        NGUITools.SetActive(panel_top, true);
        NGUITools.SetActive(panel_tutorial, true);
        progress_bar.SetActive(false);
        // Hands the gold earned to HandleTouchScript, which pays out this amount per gold hit.
        HandleTouchScript.bonus_gold_game=gold_win;
        if(all_sprite_stars[0].enabled && all_sprite_stars[0].spriteName=="star_full")
            all_stars[0].activate();
        else if(all_sprite_stars[0].enabled)
            all_stars[0].Hide();


        if(all_sprite_stars[1].enabled && all_sprite_stars[1].spriteName=="star_full")
            all_stars[1].activate();
        else if(all_sprite_stars[1].enabled)
            all_stars[1].Hide();

        if(all_sprite_stars[2].enabled && all_sprite_stars[2].spriteName=="star_full"){
            // On the third star the achievement is sent through GoogleServiceScript unless
            // PanelInAppScript.amazon is true.
            if(!PanelInAppScript.amazon)
            GoogleServiceScript.valid_achievement(GoogleServiceScript.achievements.tree);
            all_stars[2].activate();
        }
        else if(all_sprite_stars[2].enabled)
            all_stars[2].Hide();
        

                
        
        panel_bot.stop_scrape();
    }
    /// <summary>
    /// Leaves without late_end, so here bonus_gold_game and the star widgets are not updated.
    /// </summary>
    public void button_back()
    {
        
        NGUITools.SetActive(inside_panel,false);
        
        NGUITools.SetActive(panel_bot.gameObject, true);
        NGUITools.SetActive(panel_top, true);
        NGUITools.SetActive(panel_tutorial, true);
        NGUITools.SetActive(panel_griffoir,false);

        panel_bot.Cancel_game();
        isPlaying=false;
    }
    /// <summary>
    /// Each tap handler presses its button, flashes its colour and seeks a dot of that colour.
    /// </summary>
    public void tab_blue()
    {
        tap_button(all_button[0]);
        play_tween_color(0);
        seek_dot(DotScript.color_sprite.blue);
        
    }
    public void tap_yellow()
    {
        tap_button(all_button[1]);
        play_tween_color(1);
        seek_dot(DotScript.color_sprite.yellow);
        
    }
    public void tap_red()
    {
        tap_button(all_button[2]);
        play_tween_color(2);
        seek_dot(DotScript.color_sprite.red);
        
    }
    /// <summary>
    /// Either scores at most one dot or misses at most one, never both. A hit needs a moving dot of
    /// that colour with y in (-89, 33); the first one in pool order is scored and the loop breaks.
    /// If none is in the band, check_color_near is false for every candidate, so the active dot of
    /// that colour with the smallest y gets miss(). With no active dot of that colour, nothing
    /// happens.
    /// </summary>
    private void seek_dot(DotScript.color_sprite color)
    {
        int count = 0;
        int nearest_dot = -1;
        // Overwritten by the first candidate, so this starting value is never compared.
        float min_position_y = 333f;

        foreach (GameObject go in all_dot)
        {
            if (go.activeInHierarchy && !end)
            {
                if (all_dotScript[count].curr_color == color && all_dotScript[count].move)
                {

                    if (go.transform.localPosition.y < 33 && go.transform.localPosition.y > -89)
                    {
                        panel_bot.ask_pet_scrape();
                        Add_slider();
                        if (color == DotScript.color_sprite.blue)
                            all_small_explode[0].Play();
                        else if(color==DotScript.color_sprite.yellow)
                            all_small_explode[1].Play();
                        else if(color==DotScript.color_sprite.red)
                            all_small_explode[2].Play();


                        //GRAND STEAR
                        if (go.transform.localPosition.y < -21 && go.transform.localPosition.y > -39)
                        {
                            if (color == DotScript.color_sprite.blue)
                                all_big_explode[0].Play();
                            else if (color == DotScript.color_sprite.yellow)
                                all_big_explode[1].Play();
                            else if (color == DotScript.color_sprite.red)
                                all_big_explode[2].Play();


                            AudioSource.PlayClipAtPoint(applause_sound, Vector3.zero);
                        }

                        AudioSource.PlayClipAtPoint(star_sound, Vector3.zero);
                        gold_win++;
                        gold_label.text = gold_win + "";
                        
                        // Deactivating the dot returns it to the pool for a later spawn.
                        go.gameObject.SetActive(false);
                        break;
                    }
                }
           
                // This branch only runs when no hit occurred earlier in the loop, since a hit
                // breaks. Unlike the hit test, candidates need not be moving.
                if (all_dotScript[count].curr_color == color && !check_color_near(all_dotScript[count].curr_color))
                {
                    

                    if (nearest_dot == -1)
                    {
                        nearest_dot = count;
                        // The dot with the smallest y, the one lowest on screen, is the one
                        // punished.
                        min_position_y = go.transform.localPosition.y;
                    }
                    else
                    {
                        if (min_position_y > go.transform.localPosition.y)
                        {
                            nearest_dot = count;
                            min_position_y = go.transform.localPosition.y;
                        }
                    }
                    
                }
               
            }
            // count tracks the index shared by all_dot and all_dotScript.
            count++;
        }


        
        if (nearest_dot != -1)
            all_dotScript[nearest_dot].miss();
    }

    /// <summary>
    /// Uses the same test as a hit in seek_dot: active, same colour, moving, and y in (-89, 33).
    /// </summary>
    private bool check_color_near(DotScript.color_sprite color)
    {
        int count=0;
        foreach (GameObject go in all_dot)
        {
            if (go.activeInHierarchy)
            {
                if (all_dotScript[count].curr_color == color && all_dotScript[count].move)
                {

                    if (go.transform.localPosition.y < 33)
                    {
                        if (go.transform.localPosition.y > -89)
                        {
                            return true;
                        }
                    }
                   
                }
                
                
            }
            count++;
        }

        return false;
    }

    /// <summary>
    /// All three thresholds are checked in one call, each guarded by its star already being full,
    /// so each star is awarded once per game.
    /// </summary>
    private void Add_slider()
    {
        mySlider.value+=add_to_slider;

        if(mySlider.value>=0.33f && all_sprite_stars[0].spriteName!="star_full")
        {
            all_particles[0].Play();
            all_sprite_stars[0].spriteName="star_full";
            AudioSource.PlayClipAtPoint(star_sound, Vector3.zero);
            settings.star += 1;

            // Every star adds 1 to settings.star and validates its TaskScript task.
            add_to_slider/=2;
            TaskScript.valid_task(TaskScript.list_task.cat_tree_1_star);
                        
        }
        if (mySlider.value >= 0.66f && all_sprite_stars[1].spriteName != "star_full")
        {
            all_particles[1].Play();
            all_sprite_stars[1].spriteName = "star_full";
            AudioSource.PlayClipAtPoint(star_sound, Vector3.zero);
            settings.star += 1;

            add_to_slider /= 3;
            TaskScript.valid_task(TaskScript.list_task.cat_tree_2_star);
        }
        if (mySlider.value >= 1f && all_sprite_stars[2].spriteName != "star_full")
        {
            all_particles[2].Play();
            all_sprite_stars[2].spriteName = "star_full";
            AudioSource.PlayClipAtPoint(star_sound, Vector3.zero);
            settings.star += 1;
            // Filling the third star ends the game straight away.
            Game_over();
            TaskScript.valid_task(TaskScript.list_task.cat_tree_3_star);
        }

    }

    /// <summary>
    /// Resetting first makes rapid taps replay the colour tween from its start.
    /// </summary>
    private void play_tween_color(int pos)
    {
        all_tween_color[pos].ResetToBeginning();
        all_tween_color[pos].PlayForward();
    }

    private bool isPlaying;
    


    

    /// <summary>
    /// Drops the button to local y -9 for 0.1 s, keeping x and z, then reset_tap puts it back at y
    /// 0.
    /// </summary>
    public void tap_button(Transform tap_button)
    {
        AudioSource.PlayClipAtPoint(tap_sound, Vector3.zero);
        tap_button.localPosition = new Vector3(tap_button.localPosition.x, -9f, tap_button.localPosition.z);
        StartCoroutine("reset_tap",tap_button);
    }


    IEnumerator reset_tap(Transform tap_button)
    {
        yield return new WaitForSeconds(0.1f);
        tap_button.localPosition = new Vector3(tap_button.localPosition.x,0, tap_button.localPosition.z);
    }

}
