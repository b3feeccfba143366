using System.Collections.Generic;
using UnityEngine;

// Scene "level", the UI part: "UI Root" (PanelManagerScript) and every NGUI panel, button and label the
// room's scripts use; the task and achievement lists; the in-app, ads, reminder and Facebook objects.
static partial class LevelScene
{
	// Objects the other builders read (Ui() runs after Room(), before Games()).
	internal static PanelManagerScript panelManager;
	internal static GameObject panelTop;
	internal static PanelBotScript panelBot;
	internal static PanelSleepScript panelSleep;
	internal static PanelInAppScript panelInApp;
	internal static FadingScript fading;

	// Every closed panel, for PanelManagerScript.CloseAll.
	static List<TweenScale> panels;
	static CountStarsScript stars;
	static UILabel dayLabel;
	static ButtonActivateScript griffoirLock, mirrorLock, laserLock;

	static partial void Ui()
	{
		panelManager = uiRoot.AddComponent<PanelManagerScript>();
		panels = new List<TweenScale>();
		panels.Add(rewarded.tweenScale);

		Top();
		panelInApp = InApp();
		Bot();
		Sleep();
		Day();
		Tasks();
		Achievements();
		Panels();
		Services();

		panelManager.all_panels = panels.ToArray();
	}

	// "Panel_top": the money of GameSettingsScript (gold, emeralds, stars: CountStarsScript), the day, the
	// badge of the task and achievement buttons ("notif_red"), the task arrow, the promotion button,
	// "remove_ads" (hidden at start).
	static void Top()
	{
		panelTop = Make.Obj("Panel_top", uiRoot);
		Make.Obj("remove_ads", panelTop);
		dayLabel = Label("label_day", panelTop);
		stars = Make.Add<CountStarsScript>("stars", panelTop);
		stars.label_nbr = Label("label_stars", stars.gameObject);
		settings.label_gold = Label("label_gold", panelTop);
		settings.label_emerald = Label("label_emerald", panelTop);
		settings.count_stars = stars;
		Label("label_notif", Make.Obj("notif_red", panelTop));
		Make.Obj("arrow_show_task", panelTop);
		GameObject promo = Make.Obj("button_promo", panelTop);
		Label("label_time", promo);
		promo.SetActive(false);
	}

	// "Panel_bot": the bottom menu sliding up and down (TweenPosition; down at y 0), the needs bars and the
	// action buttons ("all_button_progress"), the games list, the fade to other scenes.
	static void Bot()
	{
		GameObject bot = Make.Obj("Panel_bot", uiRoot);
		TweenPosition slide = bot.AddComponent<TweenPosition>();
		slide.from = Vector3.zero;
		slide.to = new Vector3(0, 250, 0);
		fading = Common.Fading(bot);
		panelBot = bot.AddComponent<PanelBotScript>();
		panelBot.camera_follow = cameraFollow;
		panelBot.panelManager = panelManager;
		panelBot.count_stars = stars;
		panelBot.label_nbr_kitten = Label("label_nbr_kitten", bot);
		panelBot.arrow_tuto = tutorial.arrow_tuto.gameObject;

		// The needs of the selected kitten (PanelInfoScript, StatColorScript) and the actions.
		GameObject progress = Make.Obj("all_button_progress", bot);
		PanelInfoScript info = progress.AddComponent<PanelInfoScript>();
		info.progress_mood = Bar("progress_mood", progress);
		info.progress_hunger = Bar("progress_hunger", progress);
		info.progress_poop = Bar("progress_poop", progress);
		info.progress_fur = Bar("progress_fur", progress);
		info.progress_sleep = Bar("progress_sleep", progress);
		panelBot.nbrEatLabel = Label("label_food", progress);
		panelBot.nbrPoopLabel = Label("label_poop", progress);
		griffoirLock = Lock("button_griffoir", progress, 3);
		mirrorLock = Lock("button_mirror", progress, 10);
		GameObject sleeping = Make.Obj("button_sleeping", progress);
		NotifDreamScript dream = sleeping.AddComponent<NotifDreamScript>();
		dream.notif = Make.Obj("notif_dream", sleeping);
		dream.label = Label("label_notif", dream.notif);
		dream.notif.SetActive(false);
		sleeping.SetActive(false);
		panelBot.button_action = new GameObject[] { Make.Obj("button_sleep", progress), sleeping };
		panelBot.all_progress = progress;

		// The toys, shown by Show_games.
		panelBot.all_games = Make.Obj("all_games", bot);
		panelBot.nbrWoolLabel = Label("label_wool", panelBot.all_games);
		laserLock = Lock("button_laser", panelBot.all_games, 2);
		panelBot.nbrLaserLabel = Label("label_nbr", laserLock.gameObject);
		panelBot.all_games.SetActive(false);

		// The notice "none left" of a consumable.
		panelBot.tweenScaleEmpty = Panel("Panel_empty");
		panelBot.labelEmpty = Label("label_empty", panelBot.tweenScaleEmpty.gameObject);
		panelBot.tweenScalePanelInApp = panelInApp.GetComponent<TweenScale>();
	}

	// "Panel_sleep": the sleep countdown, the dreams (their badges) and the wake-up; its price panel
	// (PanelShowPriceScript) and the Facebook wake-up panel.
	static void Sleep()
	{
		TweenScale tween = Panel("Panel_sleep");
		panelSleep = tween.gameObject.AddComponent<PanelSleepScript>();
		panelSleep.labelTime = Label("label_time", tween.gameObject);
		panelSleep.fadingScript = fading;
		panelSleep.notifDream = new GameObject[] { Make.Obj("notif_run", tween.gameObject), Make.Obj("notif_jump", tween.gameObject) };
		panelSleep.TweenScalePanelWakeUpFacebook = Panel("Panel_wake_up_facebook");
		panelSleep.labelFacebook = Label("label_facebook", panelSleep.TweenScalePanelWakeUpFacebook.gameObject);
		panelBot.panel_sleep = panelSleep;

		TweenScale priceTween = Panel("Panel_show_price");
		PanelShowPriceScript price = priceTween.gameObject.AddComponent<PanelShowPriceScript>();
		price.panelSleep = panelSleep;
		price.text = Label("label_text", priceTween.gameObject);
		price.price = Label("label_price", priceTween.gameObject);
		price.buttonBuy = Make.Obj("button_buy", priceTween.gameObject);
		panelSleep.panelShowPrice = price;
	}

	// "Panel_day": the banner of a new day ("all", hidden until add_day), its map of the days, and the
	// unlocks of the bottom buttons (ButtonActivateScript).
	static void Day()
	{
		GameObject day = Make.Obj("Panel_day", uiRoot);
		PanelDayScript script = day.AddComponent<PanelDayScript>();
		script.panelManager = panelManager;
		script.label_top = dayLabel;
		script.tweenScale = Make.Panel("all", day);
		script.all = script.tweenScale.gameObject;
		script.tweenPosition = script.all.AddComponent<TweenPosition>();
		script.tweenPosition.from = new Vector3(0, 400, 0);
		script.tweenPosition.to = new Vector3(0, 150, 0);
		script.label_new = Label("label_new", script.all);

		GameObject map = Make.Obj("map", day);
		script.panelMapDay = map.AddComponent<PanelMapDayScript>();
		script.panelMapDay.marker = Make.Obj("marker", map).transform;
		script.panelMapDay.all_days = new Transform[PanelDayScript.MAX_DAY];
		for (int i = 0; i < PanelDayScript.MAX_DAY; i++)
		{
			script.panelMapDay.all_days[i] = Make.Obj("day_" + (i + 1), map).transform;
			script.panelMapDay.all_days[i].localPosition = new Vector3(-390 + 20 * i, 0, 0);
		}

		script.griffoir_activate = griffoirLock;
		script.mirror_activate = mirrorLock;
		script.laser_activate = laserLock;
	}

	// "_Task" (kept across scenes by TaskScript): three rows (prefab) in the task panel, each with its
	// collect button, and the coins jumping out of a collected task ("anim_gold_1" .. "anim_gold_3").
	static void Tasks()
	{
		TaskElementScript row = Make.Add<TaskElementScript>("task");
		row.go = Make.Obj("content", row.gameObject);
		row.description = Label("label_description", row.go);
		row.gold = Label("label_gold", row.go);
		row.button = Make.Obj("button_collect", row.gameObject);
		row.button.SetActive(false);
		Engine.MakePrefab(row.gameObject);

		TweenScale panel = Panel("Panel_task");
		for (int i = 1; i <= 3; i++)
		{
			TweenPosition jump = Make.Add<TweenPosition>("anim_gold_" + i, panel.gameObject);
			jump.from = new Vector3(0, 150 - 75 * i, 0);
			jump.to = new Vector3(0, 300, 0);
			jump.gameObject.AddComponent<GoldJumpTaskScript>();
		}

		TaskScript task = Make.Add<TaskScript>("_Task");
		task.tweenScale = panel;
		task.panel_task = panel.gameObject;
		task.prefab_task = row.gameObject;
		task.gold_audio = new AudioClip { name = "gold" };
	}

	// The achievements (HFScript, kept across scenes): 33 rows (prefab) in their panel, each with its
	// emerald reward and its take button.
	static void Achievements()
	{
		OneHFScript row = Make.Add<OneHFScript>("hf");
		row.description = Label("label_description", row.gameObject);
		row.emerald = Make.Obj("emerald", row.gameObject);
		row.emerald_label = Label("label_emerald", row.emerald);
		row.valid = Make.Obj("valid", row.gameObject);
		row.button_take = Make.Obj("button_take", row.gameObject);
		row.audio_button = new AudioClip { name = "button" };
		Engine.MakePrefab(row.gameObject);

		TweenScale panel = Panel("Panel_hf");
		panel.gameObject.AddComponent<PanelButtonScript>().panelManager = panelManager;
		HFScript hf = Make.Add<HFScript>("_HF");
		hf.tween_panel = panel;
		hf.prefab_oneHF = row.gameObject;
		hf.parent_oneHF = Make.Obj("grid", panel.gameObject).transform;
		hf.reference_gift = new int[33];
		for (int i = 0; i < hf.reference_gift.Length; i++)
			hf.reference_gift[i] = 5;
	}

	// The in-app panel ("Panel_InApp": the store's Purchaser behind its buttons, first so the prices read a started store).
	static PanelInAppScript InApp()
	{
		TweenScale tween = Panel("Panel_InApp");
		tween.gameObject.AddComponent<CompleteProject.Purchaser>();
		PanelInAppScript inApp = tween.gameObject.AddComponent<PanelInAppScript>();
		inApp.all_product_id = new string[] { "50_emeralds", "100_emerald", "200_emerald", "500_emerald", "1000_emerald", "no_ads" };
		inApp.all_label_price = new UILabel[inApp.all_product_id.Length];
		for (int i = 0; i < inApp.all_product_id.Length; i++)
			inApp.all_label_price[i] = Label("label_price_" + inApp.all_product_id[i], tween.gameObject);
		return inApp;
	}

	// The other panels: settings, lock, gold packs, potions, fortune wheel, promotion, quit, tiger,
	// FightKub, screenshot.
	static void Panels()
	{
		TweenScale settings = Panel("Panel_settings");
		PanelSettingsScript settingsScript = settings.gameObject.AddComponent<PanelSettingsScript>();
		settingsScript.tweenScale = settings;
		settingsScript.spriteMuted = Make.Obj("sprite_muted", settings.gameObject);
		settingsScript.spriteMuted.SetActive(false);
		settingsScript.label_promo = Label("label_promo", settings.gameObject);
		foreach (string name in new string[] { "like", "share", "rate", "remove_ads (1)", "google_service_button" })
			Make.Obj(name, settings.gameObject);
		Make.Add<CheckSoundScript>("sound", settings.gameObject);

		TweenScale locked = Panel("Panel_lock");
		locked.gameObject.AddComponent<PanelLockScript>().label_day = Label("label_day", locked.gameObject);

		TweenScale golds = Panel("Panel_golds");
		golds.gameObject.AddComponent<PanelGoldsScript>().clip = new AudioClip { name = "gold" };
		panelBot.tweenScalePanelInAppGold = golds;

		TweenScale potion = Panel("Panel_potion");
		potion.gameObject.AddComponent<PanelPotionScript>();
		potion.gameObject.AddComponent<PanelButtonScript>().panelManager = panelManager;

		TweenScale fortune = Panel("Panel_fortun");
		fortune.gameObject.AddComponent<PanelButtonScript>().panelManager = panelManager;
		PanelFortunScript wheel = fortune.gameObject.AddComponent<PanelFortunScript>();
		wheel.wheel = Make.Obj("wheel", fortune.gameObject).transform;
		wheel.emerald = Make.Add<ParticleSystem>("emerald_particles", fortune.gameObject);
		wheel.noStarsTween = Panel("Panel_no_stars");
		wheel.tweenInApp = panelInApp;
		wheel.fadingScript = fading;

		TweenScale promo = Panel("Panel_promotion");
		PromotionScript promotion = promo.gameObject.AddComponent<PromotionScript>();
		promotion.tweenScale = promo;
		promotion.go = panelTop.transform.Find("button_promo").gameObject;
		promotion.labelTime = promotion.go.GetComponentInChildren<UILabel>(true);
		promotion.labelTimePanel = Label("label_time", promo.gameObject);

		TweenScale close = Panel("Panel_close");
		close.gameObject.AddComponent<PanelCloseScript>();
		panelBot.tweenPanelClose = close;

		TweenScale tiger = Panel("Panel_tiger");
		tiger.gameObject.AddComponent<PanelTigerScript>().tweenScale = tiger;

		Panel("Panel_fightkub").gameObject.AddComponent<PanelFightKubScript>();

		// The screenshot preview: the panel and the plane showing the picture.
		PanelScreenScript screen = Make.Add<PanelScreenScript>("Panel_screen", uiRoot);
		screen.go_plane = Make.Obj("plane_screen");
	}

	// The objects behind the panels: ads, the in-app results, reminders, Facebook (the kept ones at the root).
	static void Services()
	{
		Make.Add<AdsManagerScript>("Ads_manager_google");
		Make.Add<ValidInAppScript>("ValidInApp").labeldebug = Label("label_debug", panelInApp.gameObject);
		Make.Add<NotificationScript>("_Notification");
		Make.Add<FacebookScript>("Facebook");
	}

	// A closed panel under "UI Root", closed with the others by PanelManagerScript.
	static TweenScale Panel(string name)
	{
		TweenScale tween = Make.Panel(name, uiRoot);
		panels.Add(tween);
		return tween;
	}

	static UILabel Label(string name, GameObject parent)
	{
		return Make.Add<UILabel>(name, parent);
	}

	// A need bar (UISlider, ProgressBarScript) coloured by its value (StatColorScript on onChange).
	static ProgressBarScript Bar(string name, GameObject parent)
	{
		UISlider slider = Make.Add<UISlider>(name, parent);
		ProgressBarScript bar = slider.gameObject.AddComponent<ProgressBarScript>();
		bar.sprite = Make.Add<UISprite>("icon", slider.gameObject);
		StatColorScript color = slider.gameObject.AddComponent<StatColorScript>();
		color.sprite_to_color = Make.Add<UISprite>("foreground", slider.gameObject);
		color.background_label = Make.Add<UISprite>("background_label", slider.gameObject);
		color.green = new Color(0.3f, 0.8f, 0.2f, 1);
		color.yellow = new Color(1, 0.9f, 0.2f, 1);
		color.orange = new Color(1, 0.6f, 0.1f, 1);
		color.red = new Color(0.9f, 0.2f, 0.2f, 1);
		slider.onChange.Add(new EventDelegate(color, "update_color"));
		return bar;
	}

	// A button greyed with a lock until the saved day reaches allow_day (ButtonActivateScript).
	static ButtonActivateScript Lock(string name, GameObject parent, int day)
	{
		UISprite sprite = Make.Add<UISprite>(name, parent);
		ButtonActivateScript unlock = sprite.gameObject.AddComponent<ButtonActivateScript>();
		unlock.allow_day = day;
		unlock.black_button = sprite;
		unlock.active_go = new GameObject[] { Make.Obj("lock", sprite.gameObject) };
		unlock.unactive_go = new GameObject[0];
		return unlock;
	}
}
