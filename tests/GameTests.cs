/*
 * Drives the room's mini-games through scripted input and checks what they save. Each test first
 * builds a room with Play.Room, sometimes with preference overrides such as "task_1=int:9". It
 * then sends command strings through Play.Input and reads the outcome from PlayerPrefs, scene
 * lookups by path, Script.Show labels and static fields like HandleTouchScript.bonus_gold_game.
 * The static helpers bundle repeated input: scoring kibble, tapping falling dots, knocking pins,
 * calling the kitten, doing and collecting the first task and redeeming an achievement row.
 * Several of these helpers assert their own expected state before the test goes on.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The room's games (kibble, litter, cat tree, laser, wool), the tasks and the achievements they earn.
public class GameTests
{
	// A kitten chosen and the tutorial done, so the bottom panel's game buttons run at once.
	static void Kibble(int scores, int misses)
	{
		// A score sends the drag and then the trigger contact with the bowl, and a miss sends the
		// drag alone, so Kibble(4, 8) makes twelve throws and scores four.
		for (int i = 0; i < scores; i++)
			Play.Input("drag croquette(Clone) bowl_eat", "trigger croquette(Clone) bowl_eat");
		for (int i = 0; i < misses; i++)
			Play.Input("drag croquette(Clone) bowl_eat");
	}

	// The cat tree: for `seconds`, the player taps the button of each dot that is inside the hit band.
	static void TapDots(float seconds, int maxHits = int.MaxValue)
	{
		// The array is indexed by the dot's color as a number, so only color values 0 to 2 can be
		// looked up; black dots are filtered out before the lookup.
		string[] taps = { "tab_blue", "tap_yellow", "tap_red" };
		int hits = 0;
		// The loop counts steps of 1/30, not game time: TapDots(60) runs about 1800 steps, and
		// each step sends either one click or one wait of 0.0334.
		for (float t = 0; t < seconds; t += 1 / 30f)
		{
			// Picks the first moving, non-black dot under game_area whose local y is strictly
			// between -80 and 30; once game_area is gone the chain gives null and the step only
			// waits.
			DotScript dot = GameObject.Find("game_area")?.GetComponentsInChildren<DotScript>()
				.FirstOrDefault(d => d.move && d.curr_color != DotScript.color_sprite.black && d.transform.localPosition.y < 30 && d.transform.localPosition.y > -80);
			// Once maxHits clicks have been sent, every later step waits, so TapDots(30, 11) lets
			// all dots after the eleventh pass untouched.
			if (dot != null && hits < maxHits)
			{
				Play.Input("click Griffoir_game " + taps[(int)dot.curr_color]);
				hits++;
			}
			else
				Play.Input("wait 0.0334");
		}
	}

	// The laser game: the kitten runs into each standing pin (a contact), one every 0.6 s.
	static void KnockPins(int pins)
	{
		// Each pin is one contact followed by 0.6 of waiting, so 25 pins add 15 of waiting and 9
		// pins add 5.4.
		for (int i = 0; i < pins; i++)
			Play.Input("collide kitten(Clone) quille(Clone)", "wait 0.6");
	}

	[Fact]
	public void KibbleGame_TwelveInTheBowl_ThreeStars_ThenTheKittenEats()
	{
		// The triangles given at first: six to throw, three to score.
		Play.Room();
		Play.Input("click Panel_bot ask_pet_eat", "wait 5");
		Assert.Equal("label_left: x6", Script.Show("label_left"));
		Assert.Equal("label_score: 0/3", Script.Show("label_score"));

		// A second room, built with the item_active2 override, offers twelve throws at launch
		// instead of six.
		Play.Room("item_active2=int:8");	// the fish
		Play.Input("click Panel_bot ask_pet_eat", "wait 5");
		// A press on the kibble that throws nothing, then a swipe elsewhere: nothing flies.
		Play.Input("hold croquette(Clone) 0.2", "drag 100,100 bowl_eat", "wait 0.5");
		Assert.Equal("label_left: x12", Script.Show("label_left"));
		Kibble(12, 0);
		// Script.Show returns the label as "name: text", so splitting on ": " keeps only the text.
		Assert.Equal("12/12", Script.Show("label_score").Split(": ")[1]);
		// The wait lets the game close before its saved counts, the panels and the kitten's state
		// are read.
		Play.Input("wait 3");
		Assert.Equal(9, PlayerPrefs.GetInt("nbr_food"));
		Assert.Equal(3, PlayerPrefs.GetInt("star"));
		Assert.NotNull(GameObject.Find("Panel_bot"));
		Assert.Null(GameObject.Find("Panel_foodgame/inside"));
		Assert.Equal(KittenControllerScript.state.eat, GameSettingsScript.first_kitten.curr_state);
	}

	[Fact]
	public void KibbleGame_StarsAtThreeSixNine_ShortScoreOpensTheTimer_BuyTwoMore_ThenItEnds()
	{
		Play.Room("item_active2=int:8");
		Play.Input("click Panel_bot ask_pet_eat", "wait 5");
		// Four scores out of twelve throws pass the first star threshold of three but not the
		// second of six.
		Kibble(4, 8);
		Assert.Equal("star_full", GameObject.Find("Panel_foodgame/inside/star_0").GetComponent<UISprite>().spriteName);
		Assert.Equal("star_empty", GameObject.Find("Panel_foodgame/inside/star_1").GetComponent<UISprite>().spriteName);
		// With the throws used up and the score short, the timer panel opens, where buying adds
		// two kibble.
		Play.Input("wait 2.1");
		Assert.NotNull(GameObject.Find("Panel_foodgame/panel_timer"));
		Play.Input("click MiniGames Buy_croquette");
		Assert.Equal("x2", Script.Show("label_left").Split(": ")[1]);
		// The two extra scores bring the total to six and fill the second star.
		Kibble(2, 0);
		Assert.Equal("star_full", GameObject.Find("Panel_foodgame/inside/star_1").GetComponent<UISprite>().spriteName);
		Play.Input("wait 2.1");
		// Polls in steps of 0.03 until the panel's inside is gone, so the checks below run right
		// after the game ends.
		while (GameObject.Find("Panel_foodgame/inside") != null)
			Play.Input("wait 0.03");
		// The stars that fly to the counter at the end are the two the bar gave.
		Assert.NotNull(GameObject.Find("star_fly_1"));
		Assert.Null(GameObject.Find("star_fly_2"));
		Assert.Equal(2, PlayerPrefs.GetInt("star"));
	}

	[Fact]
	public void LitterGame_FiveTaps_FullBar_ThreeStars_ThenTheKittenUsesTheLitter()
	{
		Play.Room();
		Play.Input("click Panel_bot ask_pet_poop_game", "wait 8");
		// Five taps fill the bar for three stars; the next test shows that three taps give two.
		for (int i = 0; i < 5; i++)
			Play.Input("click Poop_game tap");
		Play.Input("wait 0.1");
		Assert.Equal(3, PlayerPrefs.GetInt("star"));
		Assert.NotNull(GameObject.Find("poop_2"));
		// The long wait covers the kitten's trip to the litter, after which the use count, the
		// panel and the need value are checked.
		Play.Input("wait 12");
		Assert.Equal(9, PlayerPrefs.GetInt("nbr_poop"));
		Assert.Null(GameObject.Find("Panel_poopgame/inside"));
		Assert.Equal(10000, PlayerPrefs.GetInt("my_poop0"));
	}

	[Fact]
	public void LitterGame_ThreeTaps_TwoStars_TheBarDrainsAndEndsTheGame()
	{
		Play.Room();
		Play.Input("click Panel_bot ask_pet_poop_game", "wait 8", "click Poop_game tap", "click Poop_game tap", "click Poop_game tap", "wait 0.1");
		Assert.Equal(2, PlayerPrefs.GetInt("star"));
		// With no more taps the bar drains over this wait and the game ends, keeping the two stars
		// already earned.
		Play.Input("wait 3");
		Assert.NotNull(GameObject.Find("poop_1"));
		Assert.Null(GameObject.Find("poop_2"));
		Assert.Null(GameObject.Find("Panel_poopgame/inside"));
		Assert.Equal(2, PlayerPrefs.GetInt("star"));
	}

	[Fact]
	public void CatTreeGame_HitsFillTheBar_ThreeStars_GoldLeftForTheHighFive()
	{
		Play.Room();
		Play.Input("click Panel_bot ask_pet_griffoir", "wait 8");
		// A full minute of steps, tapping every dot that enters the band.
		TapDots(60);
		Assert.Equal(3, PlayerPrefs.GetInt("star"));
		Assert.Null(GameObject.Find("Panel_griffoir/inside"));
		Assert.NotNull(GameObject.Find("Panel_bot"));
		// A full run leaves bonus_gold_game at 88 or more, and the panel's gold label must show
		// that same number.
		Assert.True(HandleTouchScript.bonus_gold_game >= 88);
		Assert.Equal(HandleTouchScript.bonus_gold_game.ToString(), GameObject.Find("Panel_griffoir").transform.Find("inside/label_gold").GetComponent<UILabel>().text);
		// The dots left to fall through after the win end nothing more: the needs change once.
		Assert.Equal(5100, PlayerPrefs.GetInt("my_fur0"));
		Assert.Equal(3500, PlayerPrefs.GetInt("my_sleep0"));
	}

	[Fact]
	public void CatTreeGame_AfterTheFirstStar_ThreeMissesLoseTheHearts_AndEndIt()
	{
		Play.Room();
		Play.Input("click Panel_bot ask_pet_griffoir", "wait 8");
		// Eleven hits give the first star and eleven gold; the dots left untapped then cost all
		// three hearts, which turn red.
		TapDots(30, 11);
		Assert.Equal(1, PlayerPrefs.GetInt("star"));
		Assert.Null(GameObject.Find("Panel_griffoir/inside"));
		Assert.All(Enumerable.Range(0, 3), i => Assert.Equal(Color.red, GameObject.Find("Panel_griffoir").transform.Find("inside/heart_" + i).GetComponent<UISprite>().color));
		Assert.Equal(11, HandleTouchScript.bonus_gold_game);
	}

	[Fact]
	public void LaserGame_TheLaserAimsAtTheFloor_PinsKnocked_ThreeStars()
	{
		Play.Room();
		// The tap at screen point 400,300 puts laser_point on the floor, within the x and z ranges
		// checked below.
		Play.Input("click Panel_bot launch_laser_game", "tap 400,300", "wait 0.5");
		Vector3 point = GameObject.Find("laser_point").transform.position;
		Assert.InRange(point.z, -4f, 2f);
		Assert.InRange(point.x, 0f, 4f);
		Play.Input("wait 3");
		Assert.InRange((GameSettingsScript.first_kitten.transform.position - point).magnitude, 0f, 0.5f);
		// Twenty-five contacts give three stars and 25 gold, one for each pin.
		KnockPins(25);
		Play.Input("wait 1");
		Assert.Equal(3, PlayerPrefs.GetInt("star"));
		Assert.Equal(9, PlayerPrefs.GetInt("nbr_laser"));
		Assert.Equal(25, HandleTouchScript.bonus_gold_game);
		Assert.Null(GameObject.Find("laser"));
		Assert.NotNull(GameObject.Find("Panel_bot"));
	}

	[Fact]
	public void LaserGame_TheClockEndsIt_WithTheStarsEarned()
	{
		Play.Room();
		Play.Input("click Panel_bot launch_laser_game", "tap 400,300", "wait 0.5");
		KnockPins(9);
		Assert.Equal(1, PlayerPrefs.GetInt("star"));
		// The clock runs down to 0.0 yet the inside stays open; three more pins and a 7 s wait
		// then close it with the star count unchanged and gold 9 + 3 = 12.
		Play.Input("wait 40");
		Assert.NotNull(GameObject.Find("Panel_laser/inside"));
		Assert.Equal("0.0", Script.Show("clock").Split(": ")[1]);
		KnockPins(3);
		Play.Input("wait 7");
		Assert.Null(GameObject.Find("Panel_laser/inside"));
		Assert.Equal(1, PlayerPrefs.GetInt("star"));
		Assert.Equal(12, HandleTouchScript.bonus_gold_game);
	}

	[Fact]
	public void LaserGame_LeftDuringTheMoreTimeOffer_TheNextRoundRunsItsClock()
	{
		Play.Room();
		Play.Input("click Panel_bot launch_laser_game", "tap 400,300", "wait 0.5");
		KnockPins(9);
		Play.Input("wait 40");
		KnockPins(3);
		// The three late pins open the more-time offer; leaving by the back button and relaunching
		// must start a normal round rather than show the offer again.
		Assert.NotNull(GameObject.Find("Panel_laser/panel_timer"));
		Play.Input("click Laser_game button_back", "wait 2", "click Panel_bot launch_laser_game", "tap 400,300", "wait 6");
		Assert.NotNull(GameObject.Find("Panel_laser/inside"));
		Assert.Null(GameObject.Find("Panel_laser/panel_timer"));
	}

	[Fact]
	public void WoolGame_CansDownBringTheNextLevel_BallsOut_TheTimerEndsIt()
	{
		Play.Room();
		Play.Input("click Panel_bot launch_wool_game", "click Wool_game cast", "wait 1");
		Assert.Equal(KittenControllerScript.state.play_wool, GameSettingsScript.first_kitten.curr_state);
		// Felling the three cans of level 0 clears it: the level label moves to 2/60 and level_1
		// appears.
		Play.Input("collide can_0_0 wool_ground", "collide can_0_1 wool_ground", "collide can_0_2 wool_ground", "wait 1");
		Assert.Equal("2/60", Script.Show("label_level").Split(": ")[1]);
		Assert.NotNull(GameObject.Find("level_1"));
		Assert.Equal("3/3", Script.Show("label_wool").Split(": ")[1]);
		// Three casts use up the three balls; after 4.5 s the timer panel shows, and 5 s later the
		// game is gone, leaving 1 gold.
		Play.Input("click Wool_game cast", "click Wool_game cast", "click Wool_game cast", "wait 4.5");
		Assert.NotNull(GameObject.Find("Panel_wool/panel_timer"));
		Play.Input("wait 5");
		Assert.Null(GameObject.Find("Panel_wool/inside"));
		Assert.Null(GameObject.Find("wool_ground"));
		Assert.Equal(1, HandleTouchScript.bonus_gold_game);
		Assert.Equal(9, PlayerPrefs.GetInt("nbr_wool"));
	}

	[Fact]
	public void WoolAndLaser_AKittenAtRest_GetsUpAndPlays()
	{
		Play.Room();
		// The kitten first sits before the player; then one tap beside it comes before the wool
		// launch and two come before the laser launch.
		CallTheKitten();
		Play.Input("tap 100,100", "click Panel_bot launch_wool_game", "click Wool_game cast", "wait 1.5");
		Assert.Equal(KittenControllerScript.state.play_wool, GameSettingsScript.first_kitten.curr_state);
		Play.Room();
		CallTheKitten();
		Play.Input("tap 100,100", "tap 100,100", "click Panel_bot launch_laser_game", "tap 400,300", "wait 1.5");
		Assert.Equal(KittenControllerScript.state.play_laser, GameSettingsScript.first_kitten.curr_state);
	}

	[Fact]
	public void WoolGame_TenLevelsCleared_ThreeStars()
	{
		Play.Room();
		Play.Input("click Panel_bot launch_wool_game", "click Wool_game cast", "wait 1");
		// Each pass fells every can of level_i by name, then waits 1 so that the next level exists
		// before the following pass looks it up.
		for (int i = 0; i < 10; i++)
		{
			foreach (TinCanScript can in GameObject.Find("level_" + i).GetComponentsInChildren<TinCanScript>())
				Play.Input("collide " + can.name + " wool_ground");
			Play.Input("wait 1");
		}
		Assert.Equal("11/60", Script.Show("label_level").Split(": ")[1]);
		Assert.Equal("star_full", GameObject.Find("Panel_wool/inside/star_2").GetComponent<UISprite>().spriteName);
		Assert.Equal(3, PlayerPrefs.GetInt("star"));
	}

	[Fact]
	public void WoolGame_BackButton_LeavesTheGame()
	{
		Play.Room();
		Play.Input("click Panel_bot launch_wool_game", "click Wool_game cast", "wait 1", "click Wool_game button_back", "wait 1");
		Assert.Null(GameObject.Find("Panel_wool"));
		Assert.Null(GameObject.Find("wool_ground"));
		Assert.Null(GameObject.Find("level_0"));
		Assert.NotNull(GameObject.Find("Panel_bot"));
		Assert.NotEqual(KittenControllerScript.state.play_wool, GameSettingsScript.first_kitten.curr_state);
	}

	[Fact]
	public void Games_NoUsesLeft_ShowTheEmptyNotice_AndDoNotStart()
	{
		Play.Room("nbr_food=int:0", "nbr_poop=int:0", "nbr_laser=int:0", "nbr_wool=int:0");
		// Each game is launched with zero uses left: the empty notice must open with some text,
		// close again and leave the bottom panel in place.
		foreach (string game in new[] { "ask_pet_eat", "ask_pet_poop_game", "launch_laser_game", "launch_wool_game" })
		{
			Play.Input("click Panel_bot " + game);
			Assert.True(Play.Open("Panel_empty"), game);
			Assert.NotEqual("", Script.Show("label_empty").Split(": ")[1]);
			Play.Input("click Panel_bot close_empty_panel");
			Assert.False(Play.Open("Panel_empty"));
			Assert.NotNull(GameObject.Find("Panel_bot"));
		}
		// The notices spend nothing, so all four counts still add up to 0.
		Assert.Equal(0, PlayerPrefs.GetInt("nbr_food") + PlayerPrefs.GetInt("nbr_poop") + PlayerPrefs.GetInt("nbr_laser") + PlayerPrefs.GetInt("nbr_wool"));
	}

	// The kibble game's first star does the task "kibble_1_star" put in the first slot, then the player leaves the game.
	static void KibbleTask()
	{
		Play.Input("click Panel_bot ask_pet_eat", "wait 5");
		Kibble(3, 0);
		// Leaving the game after the first star must still keep the task done and raise the
		// notification count to 1.
		Play.Input("click MiniGames back_button", "wait 1");
		Assert.Equal(1, PlayerPrefs.GetInt("valided_task_1"));
		Assert.Equal("1", Script.Show("label_notif").Split(": ")[1]);
	}

	static void CollectFirstTask()
	{
		Play.Input("click _Task Toggle_panel", "click task(Clone) collect_task", "wait 1.5");
		Assert.Equal(10, PlayerPrefs.GetInt("gold"));
		Assert.Equal((int)TaskScript.list_task.play_laser, PlayerPrefs.GetInt("task_1"));
		Assert.Equal(0, PlayerPrefs.GetInt("valided_task_1"));
		// The description is string 90 plus the task's number, so the play_laser text comes from
		// that index.
		Assert.Equal(LanguageScript.get_string(90 + (int)TaskScript.list_task.play_laser), Script.Show("task(Clone)/content/label_description").Split(": ")[1]);
		Assert.Null(GameObject.Find("task(Clone)/button_collect"));
	}

	[Fact]
	public void Task_DoneByAGame_Collected_TenGold_AndTheNextTask()
	{
		Play.Room("task_1=int:9");
		KibbleTask();
		CollectFirstTask();
		// The top bar's gold label shows the 10 gold just collected.
		Assert.Equal("10", Script.Show("Panel_top/label_gold").Split(": ")[1]);
	}

	[Fact]
	public void Task_AfterAReturnHome_StillDoneAndCollected()
	{
		Play.Room("task_1=int:9");
		// A trip to the shop and back reloads the level scene, which must not lose the task.
		Play.Input("click Panel_bot launch_shop_items", "wait 3", "click Panel_shop go_home", "wait 3");
		Assert.Equal("level", Application.loadedLevelName);
		KibbleTask();
		CollectFirstTask();
		Assert.Equal("10", Script.Show("Panel_top/label_gold").Split(": ")[1]);
	}

	// The achievement rows of the panel, in HFScript.list_hf order.
	static OneHFScript Achievement(HFScript.list_hf hf)
	{
		// The grid's child index is the enum's number, so the rows have to stay in list_hf order.
		return GameObject.Find("Panel_hf/grid").transform.GetChild((int)hf).GetComponent<OneHFScript>();
	}

	// A double tap on the kitten: it comes and sits before the player (a touch beside it then looks for the finger).
	static void CallTheKitten()
	{
		// Two taps 0.2 apart on the call collider, then 6 s for the kitten to come; the helper
		// asserts that it has reached master_on.
		Play.Input("wait 1", "tap kitten(Clone)/call_collider", "wait 0.2", "tap kitten(Clone)/call_collider", "wait 6");
		Assert.Equal(KittenControllerScript.state.master_on, GameSettingsScript.first_kitten.curr_state);
	}

	// Its take button, as the player clicks it.
	static void Redeem(OneHFScript row)
	{
		// Calls the button handler directly instead of sending a click, then waits briefly for the
		// change to show.
		row.button_money();
		Play.Input("wait 0.1");
	}

	[Fact]
	public void Achievement_EarnedByAGesture_RaisesTheBadge_RedeemedForEmeralds()
	{
		Play.Room();
		CallTheKitten();
		// The tap beside the seated kitten earns look_finger, which is saved as hf_info29 = 1 and
		// shows the take button.
		Play.Input("tap 100,100", "wait 0.5");
		OneHFScript row = Achievement(HFScript.list_hf.look_finger);
		Assert.Equal(1, PlayerPrefs.GetInt("hf_info29"));
		Assert.True(row.button_take.activeSelf);
		Assert.Equal("1", Script.Show("label_notif").Split(": ")[1]);
		Redeem(row);
		Assert.Equal(5, PlayerPrefs.GetInt("emerald"));
		Assert.True(row.valid.activeSelf);
		Assert.Null(GameObject.Find("notif_red"));
	}

	[Fact]
	public void Achievement_EarnedOnce_RedeemedOnce_AfterAReturnHome_AndARelaunch()
	{
		// The achievement starts as already earned from the preferences, so the row offers its
		// take button before any gesture.
		Play.Room("hf_info29=int:1");
		Play.Input("click Panel_bot launch_shop_items", "wait 3", "click Panel_shop go_home", "wait 3");
		OneHFScript row = Achievement(HFScript.list_hf.look_finger);
		Assert.True(row.button_take.activeSelf);
		CallTheKitten();
		// Repeating the gesture must leave hf_info29 at 1, because an achievement is earned only
		// once.
		Play.Input("tap 100,100", "tap 100,100", "wait 0.5");
		Assert.Equal(1, PlayerPrefs.GetInt("hf_info29"));
		Redeem(row);
		Assert.Equal(5, PlayerPrefs.GetInt("emerald"));
		Assert.False(row.button_take.activeSelf);

		// Relaunches from the saved preferences; after the gesture again, the row shows valid with
		// no take button, and the emeralds stay at 5.
		Play.Launch(Prefs.Lines().ToArray());
		CallTheKitten();
		Play.Input("tap 100,100", "wait 0.5");
		row = Achievement(HFScript.list_hf.look_finger);
		Assert.True(row.valid.activeSelf);
		Assert.False(row.button_take.activeSelf);
		Assert.Equal(5, PlayerPrefs.GetInt("emerald"));
		// hf_took29 records the redemption, so the achievement stays redeemed after the relaunch.
		Assert.Equal(1, PlayerPrefs.GetInt("hf_took29"));
	}
}
