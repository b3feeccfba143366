/*
 * The room scenario is driven through Play: the kitten's behaviour, gestures, needs bars, mirror,
 * sleep and day counter, dreams, camera and tutorial steps. The first kitten is reached through
 * GameSettingsScript.first_kitten, and its stats and animator hang off it. Saved state is passed
 * in as prefs, and restarts are simulated by re-running Play.Room with the current saved lines,
 * often with startSleep0 rewritten relative to Now. Timings rely on Play.Room's fixed seed 7, so
 * the kitten's own decisions repeat from run to run.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The room's kitten and the rules it rests on.
public class RoomKittenTests
{
	/// <summary>
	/// Properties are evaluated on every use, so after a new Play.Room they already point at that
	/// room's kitten.
	/// </summary>
	static KittenControllerScript Kitten => GameSettingsScript.first_kitten;
	static KittenStatsScript Stats => Kitten.GetComponent<KittenStatsScript>();
	static Animator Anim => Kitten.GetComponent<Animator>();

	// Seconds since the clock origin the sleep is saved in.
	static int Now => (int)(System.DateTime.UtcNow - new System.DateTime(2000, 1, 1, 8, 0, 0, System.DateTimeKind.Utc)).TotalSeconds;

	// A double tap on the kitten (the second once the camera follows it): it runs to the player.
	static void CallKitten()
	{
		// The second tap waits a second, until the camera follows the kitten; four more seconds
		// let it arrive and reach master_on.
		Play.Input("tap kitten(Clone)/call_collider", "wait 1", "tap kitten(Clone)/call_collider", "wait 4");
		Assert.Equal(KittenControllerScript.state.master_on, Kitten.curr_state);
	}

	// The kitten put to bed, asleep.
	static void Sleep()
	{
		// Fifteen seconds lets the kitten walk to its bed and fall asleep.
		Play.Input("click Panel_bot ask_pet_sleep", "wait 15");
		Assert.Equal(KittenControllerScript.state.sleep, Kitten.curr_state);
	}

	[Fact]
	public void FirstKitten_TapAndValid_AdoptsItAndTheTutorialStarts()
	{
		Random.InitState(7);
		// Without the adopted prefs there is no kitten yet, so the game starts at the adoption
		// step of the tutorial.
		Play.Launch();
		Play.Input("tap kitten_tuto_003");
		Assert.Equal("label_select: Adopt this kitten?", Script.Show("label_select"));
		// Confirming saves one kitten, whose type is 2, and its renderer's material carries the
		// matching name.
		Play.Input("click _Tutorial valid_kitten", "wait 2");
		Assert.Equal(1, PlayerPrefs.GetInt("kitten_count"));
		Assert.Equal(2, PlayerPrefs.GetInt("my_kittens0"));
		Assert.Equal("kitten_2", Kitten.GetComponent<KittenCustomizeScript>().kitten_renderer.material.name);
		Assert.Equal("label_bubble: Double tap your kitten to call it to you.", Script.Show("label_bubble"));
		Assert.Null(GameObject.Find("kitten_tuto_003"));
	}

	[Fact]
	public void NameKitten_TheNameIsKeptAndShown()
	{
		// Tutorial step 14 is the naming step, shown two seconds in with its medal.
		Play.Room("tutorial=int:14");
		Play.Input("wait 2");
		Assert.NotNull(GameObject.Find("medal_name"));
		GameObject.Find("label_name").GetComponent<UILabel>().text = "Tom";	// typed by the player
		// name_kitten saves the typed name; refresh redraws the label; the tutorial moves on to 15
		// and the medal is removed.
		Play.Input("click _Tutorial name_kitten", "click label_name_kitten refresh", "wait 2");
		Assert.Equal("Tom", PlayerPrefs.GetString("nameFirstKitten"));
		Assert.Equal("label_name_kitten: Tom", Script.Show("label_name_kitten"));
		Assert.Equal(15, PlayerPrefs.GetInt("tutorial"));
		Assert.Null(GameObject.Find("medal_name"));
	}

	[Fact]
	public void SavedKitten_ComesBackAndLivesOnItsOwn()
	{
		// A saved type 4 kitten must come back with the type 4 material.
		Play.Room("my_kittens0=int:4");
		Assert.Equal("kitten_4", Kitten.GetComponent<KittenCustomizeScript>().kitten_renderer.material.name);
		Vector3 start = Kitten.transform.position;
		var states = new HashSet<KittenControllerScript.state>();
		var faces = new HashSet<string>();
		// Ninety half-second steps give 45 seconds with no input, sampling the state and which
		// faces are on at each step.
		for (int i = 0; i < 90; i++)
		{
			Play.Input("wait 0.5");
			states.Add(Kitten.curr_state);
			foreach (string face in new[] { "blink", "miauler", "dream", "surprise", "grimace", "yawn", "complice" })
				if (Anim.GetBool(face))
					faces.Add(face);
		}
		Assert.NotEqual(start, Kitten.transform.position);
		Assert.Contains(KittenControllerScript.state.walk, states);
		Assert.Contains(KittenControllerScript.state.idle_sit, states);
		Assert.Contains("blink", faces);
		// At least two different faces, blink among them, must have appeared.
		Assert.True(faces.Count > 1);
	}

	[Fact]
	public void CallAndTrain_DoubleTapThenTapsAndSwipes()
	{
		Play.Room();
		CallKitten();
		// Once the kitten is by the player, each tap on the screen steps it down a pose: sitting,
		// then crouching.
		Play.Input("tap 100,100");
		Assert.Equal(KittenControllerScript.state.idle_sit, Kitten.curr_state);
		Play.Input("tap 100,100");
		Assert.Equal(KittenControllerScript.state.idle_couch, Kitten.curr_state);
		// A swipe up sits it up; a diagonal one after it is no gesture.
		Play.Input("drag 100,100 100,400", "wait 0.6", "drag 100,100 700,400", "wait 0.6");
		Assert.Equal(KittenControllerScript.state.idle_sit, Kitten.curr_state);
		Play.Input("tap 100,100");
		Assert.Equal(KittenControllerScript.state.idle_couch, Kitten.curr_state);
		// A right-to-left swipe rolls a crouching kitten onto its back.
		Play.Input("drag 400,100 100,100");
		Assert.Equal(KittenControllerScript.state.on_back, Kitten.curr_state);
		Assert.True(Anim.GetBool("on_back"));
		// Three upward swipes, spaced 0.6 s apart, bring it back to master_on.
		Play.Input("wait 0.6", "drag 100,100 100,400", "wait 0.6", "drag 100,100 100,400", "wait 0.6", "drag 100,100 100,400");
		Assert.Equal(KittenControllerScript.state.master_on, Kitten.curr_state);
		Assert.True(Anim.GetBool("master_on"));
	}

	[Fact]
	public void Pet_HoldPleasesQuickTapsHurt()
	{
		Play.Room();
		CallKitten();
		// A 5.5-second hold must bring mood to 6000, with a smile and purring sound.
		Play.Input("hold kitten(Clone) 5.5");
		Assert.True(Anim.GetBool("smile"));
		Assert.True(Kitten.GetComponent<AudioSource>().volume > 0);
		Assert.Equal(6000, Stats.my_mood);
		Play.Input("hold kitten(Clone) 5.5");	// a second long pet pleases again
		Assert.Equal(7000, Stats.my_mood);
		// After a pause, a quick tap drops mood by 3000, to 4000, and the kitten turns sad.
		Play.Input("wait 2.5", "tap kitten(Clone)");
		Assert.Equal(4000, Stats.my_mood);
		Assert.True(Anim.GetBool("sad"));
		// Two more quick taps make it angry and bring the saved mood to the floor of 0.
		Play.Input("tap kitten(Clone)", "tap kitten(Clone)");
		Assert.True(Anim.GetBool("angry"));
		Assert.Equal(0, PlayerPrefs.GetInt("my_mood0"));
	}

	[Fact]
	public void HighFive_AfterTheMirror_PawGivesTheBagSwipeGivesTheGold()
	{
		Play.Room("nbr_day=int:10", "gold=int:100");
		// The static is set directly so the bag holds a known 30 gold.
		HandleTouchScript.bonus_gold_game = 30;	// the last mini-game's winnings
		Play.Input("click Panel_bot ask_pet_mirror", "wait 8");
		Assert.True(Anim.GetBool("high_five") && Anim.GetBool("master_on"));
		Play.Input("tap kitten(Clone)/paw");
		GameObject bag = GameObject.Find("bag_of_gold(Clone)");
		Assert.NotNull(bag);
		// Dragging from 300,300 onto the bag in 0.2 s collects it: 100 + 30 = 130 gold, and the
		// bag is deactivated.
		Play.Input("wait 1", "drag 300,300 bag_of_gold(Clone) 0.2");
		Assert.Equal(130, PlayerPrefs.GetInt("gold"));
		Assert.False(bag.activeSelf);
	}

	[Fact]
	public void NeedsBars_ShowTheSelectedKittenInColour()
	{
		// Each need is stored out of 10000.
		Play.Room("my_mood0=int:9000", "my_hunger0=int:6000", "my_poop0=int:4000", "my_fur0=int:1000", "my_sleep0=int:5000");
		Play.Input("tap kitten(Clone)/call_collider", "wait 0.5");
		string[] bars = { "progress_mood", "progress_hunger", "progress_poop", "progress_fur", "progress_sleep" };
		float[] values = bars.Select(b => GameObject.Find(b).GetComponent<ProgressBarScript>().value).ToArray();
		// Each bar shows its need divided by 10000: 9000 gives 0.9 and 1000 gives 0.1.
		Assert.Equal(new[] { 0.9f, 0.6f, 0.4f, 0.1f, 0.5f }, values);
		StatColorScript[] colours = bars.Select(b => GameObject.Find(b).GetComponent<StatColorScript>()).ToArray();
		// Colour follows the level: 9000 green, 6000 yellow, 4000 orange on the background label,
		// 1000 red.
		Assert.Equal(colours[0].green, colours[0].sprite_to_color.color);
		Assert.Equal(colours[1].yellow, colours[1].sprite_to_color.color);
		Assert.Equal(colours[2].orange, colours[2].background_label.color);
		Assert.Equal(colours[3].red, colours[3].sprite_to_color.color);
	}

	[Fact]
	public void Mirror_LockedBeforeDay10_ThenPlayed()
	{
		// Before day 10 the mirror opens the lock panel naming day 10, and the kitten does not set
		// off.
		Play.Room("nbr_day=int:9");
		Play.Input("click Panel_bot ask_pet_mirror");
		Assert.True(Play.Open("Panel_lock"));
		Assert.Equal("Panel_lock/label_day: Day 10", Script.Show("Panel_lock/label_day"));
		Assert.NotEqual(KittenControllerScript.state.go_mirror, Kitten.curr_state);

		// Needs stay within 0 and 10000: the mirror's +2000 mood and -1200 hunger stop there.
		Play.Room("nbr_day=int:10", "my_mood0=int:9000", "my_hunger0=int:500");
		Play.Input("click Panel_bot ask_pet_mirror");
		Assert.False(Play.Open("Panel_lock"));
		Assert.Equal(KittenControllerScript.state.go_mirror, Kitten.curr_state);
		// Twelve seconds covers the mirror visit: 9000 + 2000 is held at 10000 and 500 − 1200 at
		// 0.
		Play.Input("wait 12");
		Assert.Equal(10000, PlayerPrefs.GetInt("my_mood0"));
		Assert.Equal(0, PlayerPrefs.GetInt("my_hunger0"));
	}

	[Fact]
	public void Sleep_GoesToBed_CountdownKeptAcrossRestart_WakesAfter90Minutes()
	{
		Play.Room();
		Sleep();
		Assert.Equal(1, PlayerPrefs.GetInt("sleep0"));
		Assert.Equal(1, PlayerPrefs.GetInt("dream_run"));
		Play.Input("click Panel_bot kitten_panel_sleep");
		Assert.True(Play.Open("Panel_sleep"));
		// Either text is accepted because a second may tick between bedtime and the read.
		Assert.Matches("label_time: (1h 30min 0s|1h 29min 59s)$", Script.Show("Panel_sleep/label_time"));

		// The phone restarts 40 minutes later: still asleep, 50 minutes left.
		string[] saved = Prefs.Lines().Where(l => !l.StartsWith("startSleep0=")).Append("startSleep0=int:" + (Now - 2400)).ToArray();
		// startSleep0 is the bedtime in seconds since Now's origin; moving it 2400 s back leaves
		// 5400 − 2400 = 3000 s, shown as 50 minutes.
		Play.Room(saved);
		Assert.Equal(KittenControllerScript.state.sleep, Kitten.curr_state);
		Play.Input("tap kitten(Clone)/call_collider");
		Assert.Matches("label_time: (50min 0s|49min 59s)$", Script.Show("Panel_sleep/label_time"));

		// Again after 91 minutes in all: awake, a new day.
		saved = Prefs.Lines().Where(l => !l.StartsWith("startSleep0=")).Append("startSleep0=int:" + (Now - 5460)).ToArray();
		// 5460 s is past the 5400 s of sleep, so the launch wakes the kitten, clears sleep0 and
		// moves day 1 to 2.
		Play.Room(saved);
		Assert.Equal(0, PlayerPrefs.GetInt("sleep0"));
		Assert.NotEqual(KittenControllerScript.state.sleep, Kitten.curr_state);
		Assert.Equal(2, PlayerPrefs.GetInt("nbr_day"));
	}

	// Sleep under 100: at its next decision the kitten goes to bed by itself.
	[Fact]
	public void TiredKitten_GoesToBedOnItsOwn_ComesWhenCalledOnceWoken()
	{
		Play.Room("my_sleep0=int:50", "emerald=int:10");
		// Twenty-five seconds covers the kitten's next decision plus its walk to bed.
		Play.Input("wait 25");
		Assert.Equal(KittenControllerScript.state.sleep, Kitten.curr_state);
		Assert.Equal(1, PlayerPrefs.GetInt("sleep0"));
		// The paid wake-up needs its 7 emeralds, and the eight-second wait lets the kitten get up
		// before it is called.
		Play.Input("click Panel_bot kitten_panel_sleep", "click Panel_sleep wake_up_kitten", "click Panel_show_price pay", "wait 8");
		CallKitten();

		// Two tired kittens, the second setting off while the first still walks: each takes its own bed.
		Play.Room("kitten_count=int:2", "my_kittens1=int:3", "my_sleep0=int:50", "my_sleep1=int:50");
		Play.Input("wait 25");
		Assert.Equal(KittenControllerScript.state.sleep, GameSettingsScript.second_kitten.curr_state);
		// Kittens more than one unit apart once asleep means each went to its own bed.
		Assert.True((Kitten.transform.position - GameSettingsScript.second_kitten.transform.position).magnitude > 1);
	}

	[Fact]
	public void NewDay_PaidWakeUp_BannerMapAndUnlocks()
	{
		Play.Room("nbr_day=int:9", "emerald=int:10");
		Sleep();
		Play.Input("click Panel_bot kitten_panel_sleep", "click Panel_sleep wake_up_kitten");
		Assert.True(Play.Open("Panel_show_price"));
		// Waking outside the tutorial costs 7 emeralds.
		Assert.Equal("Panel_show_price/label_price: 7", Script.Show("Panel_show_price/label_price"));
		// Paying takes 10 − 7 = 3 and starts day 10: the banner names it, the map marker sits on
		// day_10, and the mirror button loses its lock.
		Play.Input("click Panel_show_price pay", "wait 0.5");
		Assert.Equal(3, PlayerPrefs.GetInt("emerald"));
		Assert.Equal(10, PlayerPrefs.GetInt("nbr_day"));
		Assert.Equal("Panel_day/all/label_new: Day 10", Script.Show("Panel_day/all/label_new"));
		Assert.Equal(GameObject.Find("Panel_day/map/day_10").transform.position, GameObject.Find("Panel_day/map/marker").transform.position);
		Assert.Null(GameObject.Find("button_mirror/lock"));
		Assert.Equal(Color.white, GameObject.Find("button_mirror").GetComponent<UISprite>().color);
		// After six seconds the kitten is awake and the day banner has gone.
		Play.Input("wait 6");
		Assert.NotEqual(KittenControllerScript.state.sleep, Kitten.curr_state);
		Assert.Null(GameObject.Find("Panel_day/all"));
	}

	[Fact]
	public void Dreams_FreeOnceASleep_ReplayCostsTwoEmeralds()
	{
		Play.Room("emerald=int:5");
		Sleep();
		// The first dream of a sleep is free: the run scene loads, game0 records it, and the 5
		// emeralds are kept.
		Play.Input("click Panel_bot kitten_panel_sleep", "click Panel_sleep launch_running_game", "wait 1");
		Assert.Equal("run", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("game0"));
		Assert.Equal(5, PlayerPrefs.GetInt("emerald"));

		// Restarting from the saved prefs keeps game0, so the same dream now asks for 2 emeralds
		// first.
		Play.Room(Prefs.Lines().ToArray());
		Play.Input("click Panel_bot kitten_panel_sleep", "click Panel_sleep launch_running_game");
		Assert.Equal("level", Application.loadedLevelName);
		Assert.True(Play.Open("Panel_show_price"));
		Assert.Equal("Panel_show_price/label_price: 2", Script.Show("Panel_show_price/label_price"));
		// Two pays during the fade must charge only once: 5 − 2 = 3.
		Play.Input("click Panel_show_price pay", "wait 0.2", "click Panel_show_price pay", "wait 3");	// tapped twice during the fade
		Assert.Equal(3, PlayerPrefs.GetInt("emerald"));
		Assert.Equal("run", Application.loadedLevelName);
	}

	[Fact]
	public void EmeraldGift_TapGivesOneEmerald()
	{
		Play.Room("emerald=int:4");
		EmeraldGiftScript.Create_emerald(new Vector3(1.2f, -0.5f, -6));
		// Two taps must give one emerald, 4 → 5, since the gift leaves after the first.
		Play.Input("tap emerald_gift", "tap emerald_gift");
		Assert.Equal(5, PlayerPrefs.GetInt("emerald"));
		Play.Input("wait 1.5");
		// After 1.5 s the gift rests at its fixed spot, (-9, 0, -17).
		Assert.Equal(new Vector3(-9, 0, -17), GameObject.Find("emerald_gift").transform.position);
	}

	[Fact]
	public void Camera_FollowsTheKitten_PinchAndWheelZoom()
	{
		Play.Room();
		Camera cam = Camera.main;
		Play.Input("tap kitten(Clone)/call_collider", "wait 2");
		Assert.True(cam.GetComponent<CameraFollowScript>().follow);
		Vector3 toHead = (Kitten.head_kitten.position - cam.transform.position).normalized;
		// A dot product above 0.99 means the camera looks within about 8° of the kitten's head.
		Assert.True(Vector3.Dot(cam.transform.forward, toHead) > 0.99f);

		// The wheel axis is held for one frame and then cleared; the field of view must then be
		// below its starting 60.
		Input.SetAxis("Mouse ScrollWheel", 1);
		Engine.Frame();
		Input.SetAxis("Mouse ScrollWheel", 0);
		float wheel = cam.fieldOfView;
		Assert.True(wheel < 60);
		// The two fingers move 20 pixels apart each, a pinch outward, which must zoom in further
		// than the wheel did.
		Input.SetTouches(new Touch { fingerId = 0, position = new Vector2(100, 300), deltaPosition = new Vector2(-20, 0) },
			new Touch { fingerId = 1, position = new Vector2(500, 300), deltaPosition = new Vector2(20, 0) });
		Engine.Frame();
		Input.SetTouches();
		Assert.True(cam.fieldOfView < wheel);
		Assert.Empty(Engine.Errors);

		// The cat tree zooms in, its back button out; a new game at once zooms in, its end out again.
		Play.Room();
		// The first cat-tree game is left by its back button, then a new one started right away;
		// its zoom must still take the field of view below 11.
		Play.Input("click Panel_bot ask_pet_griffoir", "wait 8", "click Griffoir_game button_back", "wait 1",
			"click Panel_bot ask_pet_griffoir", "wait 8");
		Assert.True(Camera.main.fieldOfView < 11);
		// After leaving and 15 seconds, the camera is back near 60.
		Play.Input("click Griffoir_game button_back", "wait 15");
		Assert.True(Camera.main.fieldOfView > 59);
	}

	// Rules.

	[Fact]
	public void Tutorial_StepsAdvanceInOrder()
	{
		Play.Room("tutorial=int:2");
		// Step 2 advances by itself within eight seconds.
		Play.Input("wait 8");
		Assert.Equal(3, PlayerPrefs.GetInt("tutorial"));	// step 2 moves on by itself
		// Clicks for a later step are ignored, so the saved step stays at 3.
		Play.Input("click _Tutorial show_needs", "click _Tutorial valid_step 5");
		Assert.Equal(3, PlayerPrefs.GetInt("tutorial"));	// only the current step counts

		// Saved on the picture step: the kitten goes to bed, then the zoom step.
		Play.Room("tutorial=int:7");
		Play.Input("wait 2");
		Assert.Equal(9, PlayerPrefs.GetInt("tutorial"));
		Assert.Equal(KittenControllerScript.state.go_sleep, Kitten.curr_state);
		Assert.Equal("label_bubble: Your kitten is tired and goes to sleep.", Script.Show("label_bubble"));
	}

	[Fact]
	public void WakeUpPrice_SevenEmeralds_FreeInTheTutorial_ShortGoesToTheStore()
	{
		Play.Room("emerald=int:6");
		Sleep();
		// Six emeralds is short of the 7 needed: nothing is charged, the kitten sleeps on, and the
		// emerald store opens.
		Play.Input("click Panel_bot kitten_panel_sleep", "click Panel_sleep wake_up_kitten", "click Panel_show_price pay");
		Assert.Equal(6, PlayerPrefs.GetInt("emerald"));
		Assert.Equal(KittenControllerScript.state.sleep, Kitten.curr_state);
		Assert.True(Play.Open("Panel_InApp"));

		// A sleep saved just now at tutorial step 11 makes the wake-up free.
		Play.Room("tutorial=int:11", "sleep0=int:1", "startSleep0=int:" + Now);
		Play.Input("wait 2", "click Panel_bot kitten_panel_sleep", "click Panel_sleep wake_up_kitten");
		Assert.Equal("Panel_show_price/label_price: 0", Script.Show("Panel_show_price/label_price"));
		// Paying 0 moves the tutorial to 12, and the kitten starts waking.
		Play.Input("click Panel_show_price pay");
		Assert.Equal(0, PlayerPrefs.GetInt("emerald"));
		Assert.Equal(12, PlayerPrefs.GetInt("tutorial"));
		Assert.Equal(KittenControllerScript.state.wake_up, Kitten.curr_state);
	}

	[Fact]
	public void Days_ClampAt40_MapOnLastSpot()
	{
		// 6000 s is past the 5400 s of sleep, so a new day is due, yet the count must stay at 40,
		// the label read Day 40, and the marker sit on the last spot.
		Play.Room("nbr_day=int:40", "sleep0=int:1", "startSleep0=int:" + (Now - 6000));
		Play.Input("wait 1");
		Assert.Equal(40, PlayerPrefs.GetInt("nbr_day"));
		Assert.Equal("Panel_top/label_day: Day 40", Script.Show("Panel_top/label_day"));
		Assert.Equal(GameObject.Find("Panel_day/map/day_40").transform.position, GameObject.Find("Panel_day/map/marker").transform.position);
	}
}
