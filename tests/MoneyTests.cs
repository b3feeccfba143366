/*
 * Each test starts its own room with Play.Room, which seeds the random generator with 7, saves the
 * adopted-player prefs plus the test's own, and runs one second. It then feeds scripted clicks,
 * waits and taps through Play.Input, which fails the test if the engine logged any error during
 * those lines. Results are read back from PlayerPrefs, from UILabel texts found by object name,
 * and from counters kept on the store, ad, notification and Facebook types. Purchases only credit
 * when the test itself completes them or sends the store message.
 */
using System;
using System.Linq;
using Assets.SimpleAndroidNotifications;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// Settings, wheel, gold packs, in-app purchases, ads, promotion, reminders, Facebook,
// panels and leaving the room, each from the room ("level") of a player who has a kitten.
public class MoneyTests
{
	/// <summary>
	/// An unset key reads as 0 in PlayerPrefs, so a currency that was never saved counts as nothing
	/// credited.
	/// </summary>
	static int Money(string key)
	{
		return PlayerPrefs.GetInt(key);
	}

	[Fact]
	public void Settings_MuteAndRateLink()
	{
		Play.Room();
		// One ChangeSound from the launch state must mute, which the three sound assertions check:
		// pref 0, listener volume 0 and the muted sprite present.
		Play.Input("click Panel_settings Toggle", "click Panel_settings ChangeSound", "click Panel_settings Rate");
		Assert.True(Play.Open("Panel_settings"));
		Assert.Equal(0, PlayerPrefs.GetInt("sound_state"));
		Assert.Equal(0f, AudioListener.volume);
		Assert.NotNull(GameObject.Find("sprite_muted"));
		Assert.StartsWith("market://details?id=", Application.LastURL);
	}

	[Fact]
	public void SavedMute_AppliedAtLaunch_UnmuteSaved()
	{
		// The saved mute must already apply at launch, before any input; ChangeSound then toggles
		// it, writing 1 back and hiding the sprite.
		Play.Room("sound_state=int:0");
		Assert.Equal(0f, AudioListener.volume);
		Assert.NotNull(GameObject.Find("sprite_muted"));
		Play.Input("click Panel_settings ChangeSound");
		Assert.Equal(1, PlayerPrefs.GetInt("sound_state"));
		Assert.Equal(1f, AudioListener.volume);
		Assert.Null(GameObject.Find("sprite_muted"));
	}

	[Fact]
	public void PromoCode_GrantedOnce_WrongCodeNothing()
	{
		Play.Room();
		UILabel code = GameObject.Find("label_promo").GetComponent<UILabel>();
		code.text = "Fenrevio"; // the player's typing
		// Clicking Check_promo_code twice with the same text must credit once: 1000 gold and 100
		// emeralds, not 2000 and 200.
		Play.Input("click Panel_settings Check_promo_code", "click Panel_settings Check_promo_code");
		Assert.Equal(1000, Money("gold"));
		Assert.Equal(100, Money("emerald"));
		// The same letters in another case with a trailing mark count as a wrong code, so gold and
		// its label stay at 1000.
		code.text = "FENREVIO!";
		Play.Input("click Panel_settings Check_promo_code");
		Assert.Equal(1000, Money("gold"));
		Assert.Equal("1000", GameObject.Find("label_gold").GetComponent<UILabel>().text);
	}

	// Five stars spin the wheel; a press during the spin costs nothing; the prize is the slot shown.
	[Fact]
	public void FortuneWheel_SpinGivesThePrizeShown()
	{
		Play.Room("star=int:6");
		// Six stars with a five-star spin leave 1, so the second Go pressed mid-spin was not
		// charged.
		Play.Input("click Panel_fortun Toggle_panel", "click Panel_fortun Go", "click Panel_fortun Go");
		Assert.Equal(1, Money("star"));
		// Seven seconds lets the wheel come to rest before its rotation is read.
		Play.Input("wait 7");
		Quaternion shown = GameObject.Find("wheel").transform.rotation;
		int[] gold = { 100, 0, 10, 0, 10, 0, 500, 0 }, emerald = { 0, 2, 0, 10, 0, 25, 0, 100 };
		float[] slots = { -65, -115, -155, 155, 115, 65, 22, -25 };
		// The slots angles run parallel to the gold and emerald arrays, and Unity's Quaternion
		// equality tolerates float noise. A wheel stopped at 22° gives slot 6, which must have
		// paid 500 gold and 0 emeralds.
		int slot = Array.FindIndex(slots, s => Quaternion.Euler(0, 0, s) == shown);
		Assert.True(slot >= 0);
		Assert.Equal(gold[slot], Money("gold"));
		Assert.Equal(emerald[slot], Money("emerald"));
	}

	[Fact]
	public void Wheel_NoStarsNotice_StarsCostFifteenEmeralds()
	{
		// Four stars is below the five a spin needs, so Go shows the notice and charges nothing.
		Play.Room("star=int:4", "emerald=int:29");
		Play.Input("click Panel_fortun Go");
		Assert.True(Play.Open("Panel_no_stars"));
		Assert.Equal(4, Money("star"));
		// Buying stars costs 15 emeralds for 50 stars: 4 + 50 = 54 stars and 29 − 15 = 14
		// emeralds.
		Play.Input("click Panel_fortun Buy");
		Assert.Equal(54, Money("star"));
		Assert.Equal(14, Money("emerald"));
		// With 14 emeralds, short of 15, the second Buy credits nothing and opens the emerald
		// store.
		Play.Input("click Panel_fortun Buy");
		Assert.Equal(54, Money("star"));
		Assert.True(Play.Open("Panel_InApp"));
	}

	[Fact]
	public void GoldPack_FromTheBottomMenu()
	{
		Play.Room("emerald=int:20");
		// The 500-gold pack costs 15 emeralds, 20 − 15 = 5.
		Play.Input("click Panel_bot in_app_panel_gold_toggle", "click Panel_golds buy_500");
		Assert.True(Play.Open("Panel_golds"));
		Assert.Equal(500, Money("gold"));
		Assert.Equal(5, Money("emerald"));
	}

	[Fact]
	public void GoldPacks_Prices_ShortOpensInApp()
	{
		Play.Room("emerald=int:555");
		Play.Input("click Panel_golds buy_500", "click Panel_golds buy_1400", "click Panel_golds buy_2500");
		// The first three packs cost 15, 30 and 60 emeralds, leaving 450.
		Assert.Equal(555 - 15 - 30 - 60, Money("emerald"));
		Assert.Equal(500 + 1400 + 2500, Money("gold"));
		Play.Input("click Panel_golds buy_6500", "click Panel_golds buy_14000");
		// The 6500 and 14000 packs together use up exactly the remaining 450.
		Assert.Equal(0, Money("emerald"));
		Assert.Equal(4400 + 6500 + 14000, Money("gold"));
		// With no emeralds left, buy_500 adds no gold (still 4400 + 6500 + 14000 = 24900) and
		// opens the emerald store, whose prices are filled in.
		Play.Input("click Panel_golds buy_500");
		Assert.Equal(24900, Money("gold"));
		Assert.True(Play.Open("Panel_InApp"));
		Assert.Equal("$0.99", GameObject.Find("label_price_50_emeralds").GetComponent<UILabel>().text);
	}

	// The store answers every purchase unpaid.
	[Fact]
	public void InApp_PurchaseLeftUnpaid_CreditsNothing()
	{
		Play.Room();
		// The wait gives the store time to answer; PurchasesStarted records each product id asked
		// for, in order.
		Play.Input("click Panel_bot in_app_panel_toggle", "click Panel_InApp BuyConsumable 50_emeralds", "wait 1");
		Assert.True(Play.Open("Panel_InApp"));
		Assert.Equal("$0.99", GameObject.Find("label_price_no_ads").GetComponent<UILabel>().text);
		Assert.Equal(new[] { "50_emeralds" }, UnityPurchasing.PurchasesStarted);
		Assert.Equal(0, Money("emerald"));
		Assert.False(PlayerPrefs.HasKey("purchase_done"));
	}

	[Fact]
	public void InApp_PurchaseCompletedByTest_CreditsItsProductOnce()
	{
		Play.Room();
		Play.Input("click Panel_InApp BuyConsumable 100_emerald");
		// CompleteForTest plays the store's successful answer for that product; from no emeralds
		// the 100_emerald pack must credit 120 and update the label.
		UnityPurchasing.CompleteForTest("100_emerald");
		Play.Input("wait 1");
		Assert.Equal(120, Money("emerald"));
		Assert.Equal("120", GameObject.Find("label_emerald").GetComponent<UILabel>().text);
		// promo_200 credits without a wait: 200 more emeralds (320) plus 3000 gold, and marks
		// purchase_done.
		UnityPurchasing.CompleteForTest("promo_200");
		Assert.Equal(320, Money("emerald"));
		Assert.Equal(3000, Money("gold"));
		Assert.Equal(1, PlayerPrefs.GetInt("purchase_done"));
	}

	// A store plugin's message to ValidInApp, sent here by the test itself, credits the pack it names.
	[Fact]
	public void InApp_StoreMessage_CreditsThePack()
	{
		Play.Room();
		// SendMessage calls Add_item on the components of the ValidInApp object; from zero, the
		// 500_emerald pack credits 650.
		GameObject.Find("ValidInApp").SendMessage("Add_item", "500_emerald");
		Assert.Equal(650, Money("emerald"));
		Assert.Equal("650", GameObject.Find("label_emerald").GetComponent<UILabel>().text);
	}

	// The kibble game's "two more" shows an interstitial; the gift box opens the rewarded video's panel.
	[Fact]
	public void Ads_InterstitialAndRewarded()
	{
		Play.Room();
		// ask_pet_eat opens the kibble game, and the wait lets it start before Buy_croquette is
		// pressed.
		Play.Input("click Panel_bot ask_pet_eat", "wait 1", "click MiniGames Buy_croquette");
		Assert.Equal(1, AdinCube.Interstitial.Shows);
		Play.Input("tap rewarded_gift");
		Assert.True(Play.Open("Panel_rewarded"));
		Play.Input("click rewarded_gift AskRewarded");
		Assert.Equal(1, AdinCube.Rewarded.Shows);
	}

	[Fact]
	public void NoAdsPurchase_StopsInterstitials()
	{
		Play.Room();
		// The completed no_ads purchase is saved at once as no_ads = 1.
		UnityPurchasing.CompleteForTest("no_ads");
		Assert.Equal(1, PlayerPrefs.GetInt("no_ads"));
		Play.Input("click Panel_bot ask_pet_eat", "wait 1", "click MiniGames Buy_croquette");
		Assert.Equal(0, AdinCube.Interstitial.Shows);
		foreach (string shop in new[] { "shop_items", "shop_kitten" })
		{
			// A fresh room with no_ads saved is started per shop; after two seconds the shop scene
			// has loaded without any interstitial shown on the way.
			Play.Room("no_ads=int:1");
			Play.Input("click Panel_bot launch_" + shop, "wait 2");
			Assert.Equal(shop, Application.loadedLevelName);
			Assert.Equal(0, AdinCube.Interstitial.Shows);
		}
	}

	// A player short of emeralds, back in the room after ten seconds, gets the offer.
	[Fact]
	public void Promotion_OfferedWithCountdown()
	{
		Play.Room("emerald=int:0");
		// The player's ten seconds in the room come first, then the trip to the shop and back.
		Play.Input("wait 10", "click Panel_bot launch_shop", "wait 2", "click Panel_shop go_back_home", "wait 2");
		Assert.Equal("level", Application.loadedLevelName);
		Assert.True(Play.Open("Panel_promotion"));
		// The label shows minutes:seconds of a ten-minute countdown a few seconds in, so 9:4x or
		// 9:5x.
		Assert.Matches("^9:[45]\\d$", GameObject.Find("Panel_top/button_promo/label_time").GetComponent<UILabel>().text);
		// The offer day is stored as whole days since DateTime.MinValue, so a second offer the
		// same day can be refused.
		Assert.Equal((DateTime.Today - DateTime.MinValue).Days, PlayerPrefs.GetInt("lastPromoDay"));
		// rest holds the countdown in seconds, started from 600.
		Assert.InRange(PlayerPrefs.GetFloat("rest"), 590f, 600f);
		Play.Input("click Panel_InApp BuyConsumable promo_200");
		Assert.Equal("promo_200", UnityPurchasing.PurchasesStarted.Last());
	}

	[Fact]
	public void Promotion_OncePerDay_CountdownResumes()
	{
		// Today's offer was already made and 300.7 seconds remained when it was saved.
		Play.Room("emerald=int:0", "lastPromoDay=int:" + (DateTime.Today - DateTime.MinValue).Days, "rest=float:300.7");
		// Play.Room's one-second wait leaves about 299.7 s, shown truncated to whole seconds: 299
		// = 4:59.
		Assert.Equal("4:59", GameObject.Find("Panel_top/button_promo/label_time").GetComponent<UILabel>().text);	// whole seconds
		Play.Input("wait 10", "click Panel_bot launch_shop", "wait 2", "click Panel_shop go_back_home", "wait 2");
		Assert.False(Play.Open("Panel_promotion"));
		Assert.NotNull(GameObject.Find("Panel_top/button_promo"));
		// Fourteen more seconds of waits bring the rest to about 285.7, inside 280–290.
		Assert.InRange(PlayerPrefs.GetFloat("rest"), 280f, 290f);
		// With one second left, the room's one-second wait and two more seconds run the countdown
		// out: the button is removed and rest is saved as 0, not negative.
		Play.Room("emerald=int:0", "lastPromoDay=int:" + (DateTime.Today - DateTime.MinValue).Days, "rest=float:1");
		Play.Input("wait 2");
		Assert.Null(GameObject.Find("Panel_top/button_promo"));
		Assert.Equal(0f, PlayerPrefs.GetFloat("rest"));
	}

	[Fact]
	public void Reminders_ScheduledAtLaunch()
	{
		Play.Room();
		// Launch schedules four reminders at 6 hours (0.25 day), 1, 7 and 21 days, in that order,
		// every one titled "Meow".
		Assert.Equal(new[] { 0.25, 1, 7, 21 }, NotificationManager.Scheduled.Select(n => n.delay.TotalDays));
		Assert.All(NotificationManager.Scheduled, n => Assert.Equal("Meow", n.title));
	}

	[Fact]
	public void Reminders_NoneWhenNotifZero()
	{
		// A saved notif of 0 turns the reminders off entirely.
		Play.Room("notif=int:0");
		Assert.Empty(NotificationManager.Scheduled);
	}

	// The SDK covering the game pauses it; revealing it resumes.
	[Fact]
	public void Facebook_InitAndPauseResume()
	{
		Play.Room();
		Assert.True(FB.IsInitialized);
		Assert.Equal(1, FB.ActivateAppCount);
		// HideUnity(false) is the SDK covering the game, which must set timeScale to 0;
		// HideUnity(true) restores 1.
		FB.HideUnity(false);
		Assert.Equal(0f, Time.timeScale);
		FB.HideUnity(true);
		Assert.Equal(1f, Time.timeScale);
		// Coming back to the room from the shop counts as a second app activation.
		Play.Input("click Panel_bot launch_shop", "wait 2", "click Panel_shop go_back_home", "wait 2");
		Assert.Equal(2, FB.ActivateAppCount);
	}

	[Fact]
	public void Panels_OpenCloseQuitAndFightKub()
	{
		Play.Room();
		Assert.Null(GameObject.Find("Panel_top/remove_ads"));
		// Opening the in-app panel closes Panel_hf, so only one of them stays open.
		Play.Input("click Panel_hf Toggle_panel", "click Panel_bot in_app_panel_toggle");
		Assert.False(Play.Open("Panel_hf"));
		Assert.True(Play.Open("Panel_InApp"));
		// The gold toggle replaces the in-app panel, yet the tiger panel may open alongside the
		// gold panel.
		Play.Input("click Panel_bot in_app_panel_gold_toggle", "click Panel_tiger Toggle");
		Assert.False(Play.Open("Panel_InApp"));
		Assert.True(Play.Open("Panel_golds") && Play.Open("Panel_tiger"));
		// The letter keys of a phone's keyboard neither erase the save nor complete the tasks.
		Play.Input("key L", "key A", "key Escape");
		Assert.Equal(1, Money("kitten_count"));
		Assert.Equal(0, Money("valided_task_1"));
		Assert.True(Play.Open("Panel_close"));
		Play.Input("click Panel_close close_panel");
		Assert.False(Play.Open("Panel_close"));
		// close_GAME quits; OpenFightKub pressed twice grants its 30 emeralds only once, from an
		// empty balance.
		Play.Input("click Panel_close close_GAME", "click Panel_fightkub OpenFightKub", "click Panel_fightkub OpenFightKub", "click Panel_screen close_panel");
		Assert.True(Application.QuitCalled);
		Assert.Equal(30, Money("emerald"));
		Assert.Null(GameObject.Find("Panel_screen"));
	}

	// Each way out of the room darkens the screen first, then loads its scene.
	[Fact]
	public void LeaveRoom_FadeThenEachScene()
	{
		foreach (var (button, scene) in new[] { ("launch_shop", "shop"), ("launch_shop_new", "shop_new"), ("launch_shop_items", "shop_items"),
			("launch_shop_kitten", "shop_kitten"), ("launch_slot_machine", "slot_machine_level_new"), ("launch_bathroom", "bathroom") })
		{
			Play.Room();
			// The one-second wait lets the room finish starting; half a second after the click the
			// fade is under way but the scene is still the room.
			Play.Input("wait 1", "click Panel_bot " + button, "wait 0.5");
			Assert.Equal("level", Application.loadedLevelName);
			Assert.InRange(GUI.color.a, 0.3f, 1f);
			// Another half second, one second after the click, and the target scene has loaded.
			Play.Input("wait 0.5");
			Assert.Equal(scene, Application.loadedLevelName);
		}
	}
}
