/*
 * The scenes the room's buttons and dreams lead to are exercised here: the shops, slot machine,
 * bathroom, run, snow bells and keep-up ball. Go, Dream and Home each pair one input with a wait
 * long enough for the fade, then check the loaded scene name. Some tests load a scene directly
 * with Engine.Load and skip the room's trip. Results are checked through PlayerPrefs, through
 * object activity, and through label texts read by Show.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The scenes the room leads to and the rules they rest on.
public class SceneTests
{
	// The room's button, then the scene it fades to.
	static void Go(string button, string scene)
	{
		// Two seconds covers the room's fade, which finishes within one second of the click.
		Play.Input("click Panel_bot " + button, "wait 2");
		Assert.Equal(scene, Application.loadedLevelName);
	}

	// The kitten put to bed, then a dream picked on the sleep panel.
	static void Dream(string method, string scene)
	{
		// Fifteen seconds puts the kitten asleep; the sleep panel then offers the dream buttons.
		Play.Input("click Panel_bot ask_pet_sleep", "wait 15", "click Panel_bot kitten_panel_sleep", "click Panel_sleep " + method, "wait 1");
		Assert.Equal(scene, Application.loadedLevelName);
	}

	static void Home(string line)
	{
		Play.Input(line, "wait 2");
		Assert.Equal("level", Application.loadedLevelName);
	}

	/// <summary>
	/// GameObject.Find only returns active objects, so this also tells whether an object is hidden.
	/// </summary>
	static bool Active(string name) => GameObject.Find(name) != null;
	static int Pref(string key) => PlayerPrefs.GetInt(key);
	/// <summary>
	/// Script.Show returns "name: text", so the name and the two characters ": " are cut off.
	/// </summary>
	static string Show(string name) => Script.Show(name).Substring(name.Length + 2);

	[Fact]
	public void AccessoryShop_BuyHat_SavedAndWornInTheRoom()
	{
		Play.Room("gold=int:1000", "nbr_day=int:3");
		Go("launch_shop", "shop");
		// Selecting a hat puts it on the shop's preview kitten before it is bought.
		Play.Input("click shop_item_6 send_info");
		Assert.True(Active("kitten/stuff/stuff_6"));
		Assert.Equal("300", Show("Label_price"));
		// The hat costs 300: 1000 − 300 = 700, it is marked owned, worn as kitten 0's head item,
		// and the price box is gone.
		Play.Input("click Panel_shop buy");
		Assert.Equal(700, Pref("gold"));
		Assert.Equal(1, Pref("all_stuff_6"));
		Assert.Equal(6, Pref("stuff_head_0"));
		Assert.False(Active("Price"));
		Home("click Panel_shop go_back_home");
		Assert.True(Active("kitten(Clone)/stuff/stuff_6"));
	}

	[Fact]
	public void AccessoryShop_DayLocksAndPrices()
	{
		Play.Room("gold=int:100", "emerald=int:20", "nbr_day=int:3");
		Go("launch_shop", "shop");
		Play.Input("click shop_item_8 send_info");
		// At day 3 item 8 shows its unlock day 6 instead of a buy button.
		Assert.Equal("Day 6", Show("Label_day"));
		Assert.False(Active("Button_buy"));
		// The day is raised in prefs directly and the item selected again, so the shop reads it
		// anew.
		PlayerPrefs.SetInt("nbr_day", 6);
		Play.Input("click shop_item_8 send_info");
		Assert.False(Active("Button_day"));
		Assert.Equal("900", Show("Label_price"));
		Assert.Equal("gold_piece", GameObject.Find("Sprite_money").GetComponent<UISprite>().spriteName);
		// At 900 gold against 100, buying charges nothing and opens the gold store.
		Play.Input("click Panel_shop buy");
		Assert.Equal(100, Pref("gold"));
		Assert.True(Play.Open("Panel_InApp_gold"));

		Play.Input("click shop_item_10 send_info");
		Assert.Equal("15", Show("Label_price"));
		Assert.Equal("gemmes", GameObject.Find("Sprite_money").GetComponent<UISprite>().spriteName);
		// Item 10 is priced in emeralds: 20 − 15 = 5.
		Play.Input("click Panel_shop buy");
		Assert.Equal(5, Pref("emerald"));
		Assert.Equal(1, Pref("all_stuff_10"));
	}

	[Fact]
	public void OwnedAccessory_KeptWornTakenOffAndFree()
	{
		Play.Room("gold=int:1000", "all_stuff_7=int:1", "stuff_head_0=int:7", "nbr_day=int:5");
		Assert.True(Active("kitten(Clone)/stuff/stuff_7"));
		Go("launch_shop_new", "shop_new");
		Assert.True(Active("kitten/stuff/stuff_7"));
		// The empty-hat choice saves -1 and takes the hat off.
		Play.Input("click shop_item_none_hat send_info");
		Assert.False(Active("kitten/stuff/stuff_7"));
		Assert.Equal(-1, Pref("stuff_head_0"));
		// Choosing an owned hat shows no price, puts it back on and keeps the gold at 1000.
		Play.Input("click shop_item_7 send_info");
		Assert.False(Active("Price"));
		Assert.Equal(7, Pref("stuff_head_0"));
		Assert.Equal(1000, Pref("gold"));
		Home("key Escape");
		Assert.True(Active("kitten(Clone)/stuff/stuff_7"));
	}

	[Fact]
	public void ItemShop_BuyKibble_BecomesActive()
	{
		Play.Room("gold=int:400", "nbr_day=int:3");
		Go("launch_shop_items", "shop_items");
		// Switching tabs must drop the selected kibble, so the buy box disappears.
		Play.Input("click Panel_shop active_eat", "click item_button_6 click", "click Panel_shop active_laser");
		Assert.False(Active("Panel_shop/Buy"));	// a tab switch drops the selection
		Play.Input("click Panel_shop active_eat", "click item_button_7 click");
		Assert.Equal("300", Show("Label_price"));
		Assert.Equal("++", Show("Label_stat"));
		// Kibble 7 costs 300 gold, raises hunger by two steps and gives +400 gold as a bonus.
		Assert.Equal("+400", Show("Label_bonus_gold"));
		Assert.Equal("icon_hunger", GameObject.Find("Sprite_stat").GetComponent<UISprite>().spriteName);
		// 400 − 300 = 100 gold, and kibble 7 becomes the active item in slot 2.
		Play.Input("click Panel_shop buy_item");
		Assert.Equal(100, Pref("gold"));
		Assert.Equal(7, Pref("item_active2"));
		Assert.False(Active("Panel_shop/Buy"));
		Home("click Panel_shop go_home");
	}

	[Fact]
	public void ItemShop_DayLocksAndShortMoney()
	{
		Play.Room("gold=int:50", "nbr_day=int:5");
		Go("launch_shop_items", "shop_items");
		// At day 5 item 2 still shows its unlock day 6.
		Play.Input("click item_button_2 click");
		Assert.Equal("Day 6", Show("Label_day"));
		Assert.False(Active("Button_buy"));
		PlayerPrefs.SetInt("nbr_day", 6);
		Play.Input("click item_button_2 click");
		Assert.True(Active("Button_buy"));
		Assert.False(Active("Button_day"));

		// Fifty gold cannot pay for item 0, so the gold store opens.
		Play.Input("click item_button_0 click", "click Panel_shop buy_item");
		Assert.True(Play.Open("Panel_InApp_gold"));
		// Item 13 is priced in emeralds, so the emerald store opens instead, and gold stays at 50.
		Play.Input("click item_button_13 click", "click Panel_shop buy_item");
		Assert.Equal("gemmes", GameObject.Find("Sprite_money").GetComponent<UISprite>().spriteName);
		Assert.True(Play.Open("Panel_InApp"));
		Assert.Equal(50, Pref("gold"));
	}

	[Fact]
	public void KittenShop_BuySecondKitten_ItLivesInTheRoom()
	{
		Play.Room("emerald=int:150");
		Go("launch_shop_kitten", "shop_kitten");
		// Two steps right reach the kitten saved as type 4; it costs 100: 150 − 100 = 50.
		Play.Input("click Panel_shop_kitten Go_right", "click Panel_shop_kitten Go_right", "click Panel_shop_kitten buy");
		Assert.Equal(50, Pref("emerald"));
		Assert.Equal(2, Pref("kitten_count"));
		Assert.Equal(4, Pref("my_kittens1"));
		Assert.False(Active("Buy"));
		Home("click Panel_shop_kitten go_home");
		Assert.NotNull(GameSettingsScript.second_kitten);
	}

	[Fact]
	public void SecondKitten_OnlyOnce_AndShortEmeraldsOpenTheStore()
	{
		Play.Room("emerald=int:99");
		Go("launch_shop_kitten", "shop_kitten");
		// 99 emeralds is one short, so the store opens and the count stays at 1.
		Play.Input("click Panel_shop_kitten buy");
		Assert.True(Play.Open("Panel_InApp"));
		Assert.Equal(1, Pref("kitten_count"));

		// With a second kitten already owned the shop offers no buy button.
		Play.Room("emerald=int:500", "kitten_count=int:2", "my_kittens1=int:3");
		Go("launch_shop_kitten", "shop_kitten");
		Assert.False(Active("Buy"));
	}

	[Fact]
	public void SlotMachine_PullTheLever_SpinsForOneStar()
	{
		Play.Room("star=int:2");
		Go("launch_slot_machine", "slot_machine_level_new");
		// The seed is set after the scene loads so the reels' results repeat.
		Random.InitState(0);
		// Pulling the lever costs one star, 2 → 1, and twenty seconds lets the reels stop.
		Play.Input("drag Levier_handle 540,170", "wait 20");
		Assert.Equal(1, Pref("star"));
		Assert.Equal(1, Pref("played_star"));
		Home("click Panel_game go_back_home");
	}

	[Fact]
	public void SlotMachine_ReelsPrizes_AndNoStarsOpenTheBuyPanel()
	{
		Play.Room("star=int:5");
		Go("launch_slot_machine", "slot_machine_level_new");
		// Seeds giving: three gold bags (500 gold), three emeralds (3), three tokens (a star back),
		// three bowls (kibble 8), a losing line.
		foreach (int seed in new[] { 30, 3, 1, 35, 0 })
		{
			Random.InitState(seed);
			Play.Input("click Panel_game Start_game", "wait 20");
		}
		Assert.Equal(500, Pref("gold"));
		Assert.Equal(3, Pref("emerald"));
		Assert.Equal(8, Pref("item_active2"));
		Assert.Equal(1, Pref("star"));

		// Seed 30 again pays another 500 (1000) and spends the last star.
		Random.InitState(30);
		Play.Input("click Panel_game Start_game", "wait 20");
		Assert.Equal(1000, Pref("gold"));
		foreach (string reel in new[] { "Reel_1", "Reel_2", "Reel_3" })
			Assert.Contains(66f, new[] { "Items_1", "Items_2" }.Select(s => GameObject.Find(reel + "/" + s).transform.localPosition.y));
		Assert.False(Play.Open("Panel_buy"));
		// With no stars left, Start_game opens the buy panel.
		Play.Input("click Panel_game Start_game");
		Assert.True(Play.Open("Panel_buy"));
	}

	[Fact]
	public void Bathroom_WaterOnEverySoap_FurUpShineAndShake()
	{
		// The bathroom task is set as the player's first task, so finishing the soap also
		// validates it.
		Play.Room("my_fur0=int:1000", "task_1=int:" + (int)TaskScript.list_task.use_all_soap);
		Go("launch_bathroom", "bathroom");
		// Water must reach each of the 80 soaps, bringing the count of remaining soap to 0.
		for (int i = 0; i < 80; i++)
			Play.Input("collide water soap_" + i);
		Play.Input("wait 0.5");
		// Clean fur goes from 1000 to its 10000 ceiling, the kitten shines and shakes, and the
		// clean panel slides to y 200.
		Assert.Equal(10000, Pref("my_fur0"));
		Assert.Equal(1, Pref("shine0"));
		Assert.Equal(0, SoapScript.count);
		Assert.True(GameObject.Find("kitten").GetComponent<Animator>().GetBool("shake"));
		Assert.Equal(new Vector3(0, 200, 0), GameObject.Find("Panel_clean").transform.localPosition);
		Assert.Equal(1, Pref("valided_task_1"));
		Home("click Button_home get_back_home");
	}

	[Fact]
	public void RunDream_WallEndsIt_ScoreAndGoldPaid()
	{
		// tuto_run = 1 skips the run tutorial.
		Play.Room("tuto_run=int:1", "gold=int:10");
		Dream("launch_running_game", "run");
		Play.Input("wait 1");
		for (int i = 0; i < 9; i++)
			Play.Input("trigger kitten gold(Clone)");
		// The wall ends the run; after 1.5 s the score panel is at the origin.
		Play.Input("trigger kitten wall(Clone)", "wait 1.5");
		int score = GameObject.Find("Panel_game").GetComponent<RunPanelGameScript>().my_score;
		Assert.Equal("Score: " + score, Show("Panel_score/label_score"));
		Assert.Equal("x2", Show("Panel_score/label_gold"));
		// Gold goes from 10 to 12, in line with the x2 shown.
		Assert.Equal(12, Pref("gold"));
		Assert.Equal(Vector3.zero, GameObject.Find("Panel_score").transform.localPosition);
		Home("click kitten go_home");
	}

	[Fact]
	public void Run_TutorialLanesJumpSlideAndWall()
	{
		Play.Room();
		Engine.Load("run");
		// The tutorial trigger slows time to 0.1 and shows the left arrow until the player swipes.
		Play.Input("wait 0.5", "trigger tuto_left kitten");
		Assert.Equal(0.1f, Time.timeScale);
		Assert.True(Active("arrow_left"));
		GameObject kitten = GameObject.Find("kitten");
		// The left swipe restores normal time and, after three seconds, the kitten is in the left
		// lane.
		Play.Input("drag 400,240 250,240", "wait 3");
		Assert.Equal(1f, Time.timeScale);
		Assert.InRange(kitten.transform.localPosition.x, -2.97f, -1.5f);
		Play.Input("trigger kitten tuto_obstacle_up", "wait 2");	// back in the middle lane, where it stays
		Assert.InRange(kitten.transform.localPosition.x, -0.1f, 0.1f);
		Play.Input("trigger tuto_down_done kitten");
		Assert.Equal(1, Pref("tuto_run"));
		Assert.False(Active("tutorial_decor"));

		// In screen coordinates y grows upward, so this is an upward swipe: 0.2 s later the kitten
		// is jumping.
		Play.Input("drag 400,240 400,340");
		Play.Input("wait 0.2");
		Assert.True(kitten.transform.localPosition.y > -1.5f);
		// A downward swipe crouches the kitten, so the first low obstacle does not end the run.
		Play.Input("wait 3", "drag 400,340 400,240", "trigger kitten slide_down(Clone)");
		Assert.True(kitten.GetComponent<Animator>().GetBool("stoops"));
		Assert.False(GameObject.Find("Panel_game").GetComponent<RunPanelGameScript>().finish);
		// A second later the crouch is over, and the same obstacle ends it.
		Play.Input("wait 1", "trigger kitten slide_down(Clone)");
		Assert.True(GameObject.Find("Panel_game").GetComponent<RunPanelGameScript>().finish);
	}

	[Fact]
	public void SnowDream_BellsScore_TheFallEndsIt_GoldPaid()
	{
		Play.Room();
		Dream("launch_jump_snow", "jump_snow");
		Play.Input("tap 400,300");
		// Each bell is touched from both sides of the trigger; seven of them score 50 each, 350.
		for (int i = 0; i < 7; i++)
			Play.Input("trigger kitten Bells_0/bell(Clone)", "trigger Bells_0/bell(Clone) kitten");
		Assert.Equal("350", Show("Panel_game/label_score"));
		Play.Input("trigger kitten loose", "wait 0.5");
		Assert.Equal("Score: 350", Show("Panel_score/label_score"));
		Assert.Equal("x2", Show("Panel_score/label_gold"));
		// The fall ends the dream: gold goes 0 → 2, shown as x2, and the game panel is removed.
		Assert.Equal(2, Pref("gold"));
		Assert.False(Active("Panel_game"));
		Home("click kitten go_home");
	}

	[Fact]
	public void Bells_LowFallStartsOver()
	{
		Play.Room();
		Engine.Load("jump_snow");
		Play.Input("wait 0.5", "tap 400,300");
		for (int i = 0; i < 3; i++)
			Play.Input("trigger Bells_0/bell(Clone) kitten");
		BellGenerateBellScript bells = GameObject.Find("Bells_0").GetComponent<BellGenerateBellScript>();
		Assert.Equal(5, bells.all_bell.Count(b => b.gameObject.activeSelf));
		// After three bells the kitten is placed at y 1, a low fall.
		GameObject.Find("kitten").transform.position = new Vector3(2, 1, -3);
		// A low fall starts over instead of ending: score 0, all 8 bells back, the kitten back at
		// (0, -2, -3), the score panel still off screen, and no gold.
		Play.Input("trigger kitten loose", "wait 0.5");
		Assert.Equal(0, GameObject.Find("Panel_game").GetComponent<BellPanelGameScript>().get_score());
		Assert.Equal("0", Show("Panel_game/label_score"));
		Assert.Equal(8, bells.all_bell.Count(b => b.gameObject.activeSelf));
		Assert.Equal(new Vector3(0, -2, -3), GameObject.Find("kitten").transform.position);
		Assert.Equal(new Vector3(0, -1000, 0), GameObject.Find("Panel_score").transform.localPosition);
		Assert.Equal(0, Pref("gold"));
	}

	// The kitten risen above a group (as physics would lift it) leaves it: 8 s later the group stands 80 higher, its bells back.
	[Fact]
	public void Bells_AGroupLeftFromAboveMovesOn()
	{
		Play.Room();
		Engine.Load("jump_snow");
		// Leaving the group without being above it leaves it at y 3.
		Play.Input("wait 0.5", "tap 400,300", "trigger Bells_0/first kitten", "exit Bells_0 kitten", "wait 8.5");
		Assert.Equal(3f, GameObject.Find("Bells_0").transform.position.y);
		// Leaving from y 9, above the group, moves it 80 higher, 3 → 83, and brings its first bell
		// back.
		GameObject.Find("kitten").transform.position = new Vector3(0, 9, -3);
		Play.Input("exit Bells_0 kitten", "wait 8.5");
		Assert.Equal(83f, GameObject.Find("Bells_0").transform.position.y);
		Assert.True(Active("Bells_0/first"));
	}

	[Fact]
	public void Dreams_RetryCostsTwoEmeralds()
	{
		Play.Room("tuto_run=int:1", "emerald=int:3");
		Engine.Load("run");
		// A retry costs 2: 3 → 1, and the run restarts unfinished.
		Play.Input("wait 0.5", "trigger kitten wall(Clone)", "wait 1.5", "click kitten reset", "wait 0.5");
		Assert.Equal(1, Pref("emerald"));
		Assert.Equal("run", Application.loadedLevelName);
		Assert.False(GameObject.Find("Panel_game").GetComponent<RunPanelGameScript>().finish);

		Engine.Load("jump_snow");
		// With 1 emerald, short of 2, the snow retry opens the store instead.
		Play.Input("wait 0.5", "click kitten reset_game");
		Assert.True(Play.Open("Panel_InApp"));
		Assert.Equal(1, Pref("emerald"));
	}

	[Fact]
	public void KeepUpBall_ThreeLivesThenScoreAndGold()
	{
		Play.Room("gold=int:1");
		Go("launch_whool_game", "woll");
		for (int life = 0; life < 3; life++)
			Play.Input("tap woll", "tap woll", "tap woll", "tap woll", "tap woll", "collide woll bot");
		Assert.Equal("Score: 5", Show("Panel_score/label_score"));
		Assert.Equal("x2", Show("Panel_score/label_gold"));
		// Gold goes from 1 to 3, in line with the x2 shown.
		Assert.Equal(3, Pref("gold"));
		Assert.False(Active("Panel_game"));
		Home("click Button_home get_back_home");
	}

	[Fact]
	public void KeepUpBall_ThreeTouchesOrFewer_NoLifeLost()
	{
		Play.Room();
		Engine.Load("woll");
		Play.Input("tap woll", "tap woll", "tap woll");
		Assert.Equal("Score : 3", Show("label_score"));
		// Three taps or fewer before the bottom only reset the score to 0; the life label stays
		// empty.
		Play.Input("collide woll bot");
		Assert.Equal("Score : 0", Show("label_score"));
		Assert.Equal("", Show("label_life"));
		// Four taps before the bottom costs a life, and the label then reads x2.
		Play.Input("tap woll", "tap woll", "tap woll", "tap woll", "collide woll bot");
		Assert.Equal("x2", Show("label_life"));
	}

	[Fact]
	public void LoadingScreen_ShowsProgress_LoadsTheRoom()
	{
		// The loading scene is loaded on its own after fresh prefs, without Play's launch.
		global::Launch.Fresh();
		Prefs.Read(Play.Adopted);
		Engine.Load("loading");
		UISlider slider = GameObject.Find("Slider_loading").GetComponent<UISlider>();
		// The slider is set to 0.5 so the next frame can be seen resetting it to 0 as it loads the
		// room, which spawns the first kitten.
		slider.value = 0.5f;
		Engine.Frame();
		Assert.Equal(0f, slider.value);
		Assert.Equal("level", Application.loadedLevelName);
		Assert.Null(GameObject.Find("Slider_loading"));
		Assert.NotNull(GameSettingsScript.first_kitten);
	}
}
