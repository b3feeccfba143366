using UnityEngine;

// Scene "level": the room with the kittens. Room() here; Ui() in LevelUi.cs (every NGUI panel); Games() in LevelGames.cs (the mini-games).
static partial class LevelScene
{
	// Objects the UI and games builders read (Room() runs first).
	internal static GameSettingsScript settings;
	internal static GameObject uiRoot, mainCamera;
	internal static CameraFollowScript cameraFollow;
	internal static TutorialScript tutorial;
	internal static GenerateKittenScript generateKitten;
	internal static RewardedScript rewarded;

	static partial void Ui();
	static partial void Games();

	public static void Build()
	{
		Room();
		Ui();
		Games();
	}

	static void Room()
	{
		settings = Common.Settings();
		uiRoot = Make.Obj("UI Root");

		// The camera stands low at the front of the room, looking at it 15 degrees down, as CameraFollowScript rests; at x 3,
		// where LaserScript aims straight ahead (its reference point (3, 0.4, -8.8) minus the touch on the plane).
		Camera cam = Common.MainCamera(new Vector3(3, 0.4f, -7.8f), new Vector3(15, 0, 0));
		mainCamera = cam.gameObject;
		cameraFollow = mainCamera.AddComponent<CameraFollowScript>();
		cameraFollow.follow = false;
		mainCamera.AddComponent<PinchZoomScript>();
		Common.CameraInterface(uiRoot);

		// The touch plane (layer 8) just in front of the camera: HandleTouchScript reads swipes in its x / y, the kitten's head
		// follows the finger on it.
		GameObject plane = Make.Obj("touch_plane", mainCamera, 8);
		plane.transform.localPosition = new Vector3(0, 0, 1);
		plane.AddComponent<BoxCollider>().size = new Vector3(10, 10, 0.01f);

		// The gold collected from the bag: a number rising over the room.
		HandleTouchScript handleTouch = mainCamera.AddComponent<HandleTouchScript>();
		handleTouch.gold_particles = Particles("gold_particles", new Vector3(1.3f, -0.6f, -6));
		handleTouch.clip_gold = new AudioClip { name = "gold" };
		handleTouch.goldText = Common.GoldText("gold_text", new Vector3(1.3f, 0, -6));

		Particles("hearth_full_particles", new Vector3(1.5f, -0.3f, -6.3f));
		Particles("hearth_break_particles", new Vector3(1.5f, -0.3f, -6.3f));
		Particles("hit_particles", new Vector3(1.5f, -0.3f, -6.3f));
		Particles("dust_litter", new Vector3(11.3f, -0.9f, 7.7f));

		// The emerald gift the gold bag drops.
		Common.EmeraldGift(new Vector3(1.2f, 0, -6));
		Rewarded();

		// Saved kittens come back here, in front of the camera.
		generateKitten = Make.Add<GenerateKittenScript>("_GenerateKitten");
		generateKitten.transform.position = new Vector3(1.5f, -0.9f, -2.5f);
		generateKitten.transform.rotation = Quaternion.Euler(0, 180, 0);
		generateKitten.prefab_kitten = KittenPrefab();

		Tutorial();
	}

	// The three kittens to choose from (layer 18), then the tutorial that leads the first days.
	static void Tutorial()
	{
		GameObject panel = Make.Obj("Panel_tutorial", uiRoot);
		tutorial = Make.Add<TutorialScript>("_Tutorial");
		tutorial.cameraFollowScript = cameraFollow;
		tutorial.generateKitten = generateKitten;
		tutorial.all_kitten = new GameObject[3];
		tutorial.head_kitten = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject kitten = Make.Obj("kitten_tuto_00" + (i + 1), null, 18);
			kitten.transform.position = new Vector3(0.3f + 1.2f * i, -0.9f, -3.5f);
			kitten.transform.rotation = Quaternion.Euler(0, 180, 0);
			BoxCollider box = kitten.AddComponent<BoxCollider>();
			box.center = new Vector3(0, 0.3f, 0);
			box.size = new Vector3(0.5f, 0.6f, 0.8f);
			kitten.AddComponent<Animator>();
			GameObject head = Make.Obj("head", kitten);
			head.transform.localPosition = new Vector3(0, 0.4f, 0.3f);
			MoveHeadKittenScript move = kitten.AddComponent<MoveHeadKittenScript>();
			move.tutorial_kitten = true;
			move.all_lookat = new LookAtScript[] { LookAt(head) };
			Emote(kitten);
			kitten.SetActive(false);
			tutorial.all_kitten[i] = kitten;
			tutorial.head_kitten[i] = head;
		}

		// The choice panel: its text and the buttons shown once a kitten is tapped.
		tutorial.select_kitten_panel = Make.Obj("select_kitten", panel);
		tutorial.text = Make.Add<UILabel>("label_select", tutorial.select_kitten_panel);
		tutorial.buttonSelect = new GameObject[] { Make.Obj("button_valid", tutorial.select_kitten_panel), Make.Obj("button_back", tutorial.select_kitten_panel) };
		foreach (GameObject button in tutorial.buttonSelect)
			button.SetActive(false);
		tutorial.othersPanel = new GameObject[0];

		// The bubble of the tutorial steps, its icon, and the "completed" banner.
		tutorial.myBubble = Make.Obj("bubble", panel);
		tutorial.label_bubble = Make.Add<UILabel>("label_bubble", tutorial.myBubble);
		tutorial.spriteInfo = Make.Add<UISprite>("sprite_info", tutorial.myBubble);
		tutorial.tweenScaleBubble = tutorial.myBubble.AddComponent<TweenScale>();
		tutorial.tweenScaleBubble.from = Vector3.zero;
		tutorial.tweenScaleBubble.to = Vector3.one;
		tutorial.myBubble.transform.localScale = Vector3.zero;
		tutorial.tweenPositionBubble = tutorial.myBubble.AddComponent<TweenPosition>();
		tutorial.tweenPositionBubble.from = new Vector3(0, -200, 0);
		tutorial.tweenPositionBubble.to = Vector3.zero;
		tutorial.myBubble.SetActive(false);
		tutorial.tweenCompleted = Make.Add<TweenPosition>("completed", panel);
		tutorial.tweenCompleted.from = new Vector3(0, 400, 0);
		tutorial.tweenCompleted.to = new Vector3(0, 250, 0);
		tutorial.color_icon = new Color(1, 0.8f, 0.2f, 1);

		// The name medal (day 14) with the typed name.
		tutorial.medal_name = Make.Obj("medal_name", panel);
		tutorial.nameKitten = Make.Add<UILabel>("label_name", tutorial.medal_name);
		tutorial.medal_name.SetActive(false);
		Make.Add<UILabel>("label_name_kitten", uiRoot).gameObject.AddComponent<TakeNameScript>();

		tutorial.button_learn = Make.Obj("button_learn", panel);
		tutorial.button_yellow = Make.Obj("button_yellow", panel);
		tutorial.hf_button = Make.Obj("button_hf", panel);
		tutorial.unlock_laser = Make.Obj("unlock_laser", panel);
		tutorial.tweenPanelBot = Make.Add<UIButton>("button_panel_bot", panel);

		// The arrow and the spots it points at (buttons of the bottom panel, the sleep button ...).
		tutorial.arrow_tuto = Make.Obj("arrow_tuto", panel).transform;
		tutorial.arrow_tuto.gameObject.SetActive(false);
		tutorial.all_pos_arrow = new GameObject[12];
		for (int i = 0; i < tutorial.all_pos_arrow.Length; i++)
		{
			tutorial.all_pos_arrow[i] = Make.Obj("pos_arrow_" + i, panel);
			tutorial.all_pos_arrow[i].transform.localPosition = new Vector3(-300 + 50 * i, -250, 0);
		}
	}

	// The kitten the player keeps (GenerateKittenScript makes it): it lives in the room on its own.
	static GameObject KittenPrefab()
	{
		KittenCustomizeScript custo = Common.Kitten("kitten", null, 9, "kitten");
		GameObject kitten = custo.gameObject;
		// Its controller box (layer 9) is what a hold pets.
		CharacterController body = kitten.AddComponent<CharacterController>();
		body.radius = 0.25f;
		body.height = 0.6f;
		body.center = new Vector3(0, 0.3f, 0);
		AudioSource purr = kitten.AddComponent<AudioSource>();
		purr.clip = new AudioClip { name = "purr" };
		purr.volume = 0;
		kitten.AddComponent<KittenStatsScript>();

		// Layer 30: the double tap that calls it; layer 21: the paw of the high five.
		GameObject call = Make.Obj("call_collider", kitten, 30);
		BoxCollider callBox = call.AddComponent<BoxCollider>();
		callBox.center = new Vector3(0, 0.3f, 0);
		callBox.size = new Vector3(0.5f, 0.6f, 0.8f);
		GameObject head = Make.Obj("head", kitten);
		head.transform.localPosition = new Vector3(0, 0.4f, 0.3f);
		// The paw raised beside the head, clear of the body's box: a tap on it is no hit on the kitten.
		GameObject paw = Make.Obj("paw", kitten, 21);
		paw.transform.localPosition = new Vector3(0.4f, 0.6f, 0.3f);
		paw.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.2f);
		GameObject finger = Make.Obj("finger", paw);

		MoveHeadKittenScript move = kitten.AddComponent<MoveHeadKittenScript>();
		move.all_lookat = new LookAtScript[] { LookAt(head) };
		Emote(kitten);

		KittenControllerScript controller = kitten.AddComponent<KittenControllerScript>();
		controller.kittenCallTransform = call.transform;
		controller.master_transform = new Vector3(1.5f, -0.9f, -6.5f);
		controller.head_kitten = head.transform;
		controller.finger = finger.transform;
		controller.nameHash = new string[] { "idle", "walk", "run" };
		controller.sleepParticles = Make.Add<ParticleSystem>("sleep_particles", head);
		controller.sleepParticles.loop = true;	// the sleep's Zs go on until the kitten wakes
		controller.peeParticles = Make.Add<ParticleSystem>("pee_particles", kitten);
		controller.pooParticles = Make.Add<ParticleSystem>("poo_particles", kitten);

		// The high five: the paw glows, the clap, the bag of gold.
		HighFiveScript highFive = Make.Add<HighFiveScript>("high_five", kitten);
		highFive.gameObject.AddComponent<AudioSource>().clip = new AudioClip { name = "clap" };
		highFive.kitten_animator = kitten.GetComponent<Animator>();
		highFive.kitten_script = controller;
		highFive.particles = Make.Add<ParticleSystem>("high_five_particles", paw);
		highFive.particles_clap = Make.Add<ParticleSystem>("clap_particles", paw);
		highFive.prefab_gold = GoldBag();
		controller.highFiveScript = highFive;

		Engine.MakePrefab(kitten);
		return kitten;
	}

	// The bag of gold (layer 22, tag "gold"): shown by the high five, a swipe over it gives the gold.
	static GameObject GoldBag()
	{
		GameObject bag = Make.Obj("bag_of_gold", null, 22, "gold");
		bag.transform.position = new Vector3(1.3f, -0.7f, -6);
		bag.AddComponent<BoxCollider>().size = new Vector3(0.4f, 0.4f, 0.4f);
		bag.SetActive(false);
		Engine.MakePrefab(bag);
		return bag;
	}

	// The gift box of the rewarded video (layer 31): a tap opens its panel.
	static void Rewarded()
	{
		GameObject box = Make.Obj("rewarded_gift", null, 31);
		box.transform.position = new Vector3(-2.5f, -0.6f, 2);
		box.AddComponent<BoxCollider>().size = new Vector3(0.6f, 0.6f, 0.6f);
		rewarded = box.AddComponent<RewardedScript>();
		rewarded.tweenScale = Make.Panel("Panel_rewarded", uiRoot);
	}

	// Faces, blinks and meows of a kitten (KittenEmoteScript).
	static void Emote(GameObject kitten)
	{
		KittenEmoteScript emote = kitten.AddComponent<KittenEmoteScript>();
		// The faces play on a layer of their own, over the body's states.
		foreach (string face in new[] { "smile", "sad", "angry", "blink", "miauler", "dream", "surprise", "grimace", "yawn", "complice" })
			kitten.GetComponent<Animator>().boolLayers[face] = 1;
		emote.clip_miauler = new AudioSource[3];
		emote.hit_sound = new AudioClip[3];
		for (int i = 0; i < 3; i++)
		{
			emote.clip_miauler[i] = Make.Add<AudioSource>("meow_" + i, kitten);
			emote.clip_miauler[i].clip = new AudioClip { name = "meow_" + i };
			emote.hit_sound[i] = new AudioClip { name = "hit_" + i };
		}
	}

	static LookAtScript LookAt(GameObject head)
	{
		LookAtScript look = head.AddComponent<LookAtScript>();
		look.damping = 3;
		return look;
	}

	static ParticleSystem Particles(string name, Vector3 position)
	{
		ParticleSystem particles = Make.Add<ParticleSystem>(name);
		particles.transform.position = position;
		return particles;
	}

	static ParticleSystem Particles(string name, GameObject parent)
	{
		return Make.Add<ParticleSystem>(name, parent);
	}
}
