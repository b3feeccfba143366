using UnityEngine;

// Scene "level", the mini-games part: "MiniGames" (kibble game), "Poop_game", "Griffoir_game", "Laser_game"
// and "Wool_game", their prefabs (croquette, dot, pin, wool ball), the room pieces they use and one NGUI
// panel each (closed: switched off until its game starts).
static partial class LevelScene
{
	// One game's panel: the inside shown while it plays, the progress bars (index = game level) with their
	// three stars, and the stars that fly to the counter of "Panel_top" once it ends.
	class GameUi
	{
		public GameObject panel, inside;
		public GameObject[] bars;
		public UISlider[] sliders;
		public UISprite[] spriteStars;
		public ParticleSystem[] particles;
		public StarsScript[] stars;
	}

	static GameObject gamesRoot, tutorialPanel;
	static TweenScale starBounce;

	static partial void Games()
	{
		gamesRoot = Make.Obj("MiniGames");
		tutorialPanel = uiRoot.transform.Find("Panel_tutorial").gameObject;
		// The star counter bounces when a star reaches it.
		starBounce = panelBot.count_stars.gameObject.AddComponent<TweenScale>();
		starBounce.from = new Vector3(1.3f, 1.3f, 1);
		FoodGame();
		PoopGame();
		GriffoirGame();
		LaserGame();
		WoolGame();
	}

	// Kibble game: a croquette (layer 12) flicked across a plane (layer 13) into the bowl ("bowl_eat", trigger)
	// that stands where the kitten eats and, after two scores, sweeps left and right.
	static void FoodGame()
	{
		GameUi ui = GamePanel("Panel_foodgame", 4);
		FoodGameScript foodGame = gamesRoot.AddComponent<FoodGameScript>();
		foodGame.cameraPos = mainCamera.transform;
		foodGame.cameraFollow = cameraFollow;
		GameObject place = Make.Obj("bowl_place", gamesRoot);
		place.transform.position = new Vector3(-2.11f, -3.9f, 7.69f);
		GameObject bowl = Make.Obj("bowl_eat", place);
		bowl.transform.localPosition = new Vector3(12.61f, 3, -11.58f);
		bowl.AddComponent<BoxCollider>();
		foodGame.bowlScript = bowl.AddComponent<BowlScript>();
		foodGame.bowlScript.enabled = false;
		foodGame.bowlPos = bowl.transform;
		foodGame.croquetteParticles = Particles("croquette_particles", bowl);

		GameObject plane = Make.Obj("croquette_plane", gamesRoot, 13);
		plane.transform.position = new Vector3(10.5f, 0, -6.25f);
		plane.AddComponent<BoxCollider>().size = new Vector3(20, 10, 0.1f);
		foodGame.prefabCroquette = Croquette(new Vector3(10.5f, -0.3f, -6.3f));

		SetGame(foodGame, ui);
		foodGame.panel_foodgame = ui.panel;
		foodGame.inside_panel_foodgame = ui.inside;
		foodGame.all_progress_bar = ui.bars;
		foodGame.all_slider = ui.sliders;
		foodGame.labelCroquetteLeft = Label("label_left", ui.inside);
		foodGame.labelCroquetteScore = Label("label_score", ui.inside);
		foodGame.sprite_croquette = new UISprite[] { Make.Add<UISprite>("icon_left", ui.inside), Make.Add<UISprite>("icon_score", ui.inside) };
		foodGame.arrow_teach = Make.Obj("arrow_teach", ui.inside);
		foodGame.arrow_teach.SetActive(false);
		foodGame.circle_timer = GameTimer(ui.panel);
		foodGame.panel_timer = foodGame.circle_timer.transform.parent.gameObject;
	}

	// The croquette: its four looks (triangle, circle, fish, gold fish), slid into place when shown.
	static GameObject Croquette(Vector3 position)
	{
		GameObject croquette = Make.Obj("croquette", null, 12, "croquette");
		croquette.transform.position = position;
		croquette.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.2f);
		croquette.AddComponent<Rigidbody>().isKinematic = true;
		TweenPosition slide = croquette.AddComponent<TweenPosition>();
		slide.from = position + new Vector3(0, -0.5f, 0);
		slide.to = position;
		CroquetteScript script = croquette.AddComponent<CroquetteScript>();
		script.clip = GameSound("croquette_bowl");
		script.whoosh = GameSound("whoosh");
		script.all_croquettes = Common.Hidden("look_", 4, croquette);
		Engine.MakePrefab(croquette);
		return croquette;
	}

	// Litter game: taps on "button_tap" fill the bar; the poops slide into the litter box at the end.
	static void PoopGame()
	{
		GameUi ui = GamePanel("Panel_poopgame", 4);
		PoopGameScript poopGame = Make.Add<PoopGameScript>("Poop_game", gamesRoot);
		SetGame(poopGame, ui);
		poopGame.tap_sound = GameSound("tap");
		poopGame.star_sound = GameSound("star");
		poopGame.panel_poopgame = ui.panel;
		poopGame.inside_panel = ui.inside;
		poopGame.all_progress_bar = ui.bars;
		poopGame.all_slider = ui.sliders;
		poopGame.button_tap = Make.Obj("button_tap", ui.inside);
		poopGame.button_tap.transform.localPosition = new Vector3(0, -91, 0);
		poopGame.tap_button = poopGame.button_tap.transform;
		poopGame.all_poop = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			TweenPosition slide = Make.Add<TweenPosition>("poop_" + i, poopGame.gameObject);
			slide.from = new Vector3(11.3f, -0.5f, 7.74f);
			slide.to = new Vector3(11.3f, -0.97f, 7.74f);
			slide.gameObject.AddComponent<PoopSlidingScript>();
			slide.gameObject.SetActive(false);
			poopGame.all_poop[i] = slide.gameObject;
		}
	}

	// Cat tree rhythm game: dots (prefab) fall through "game_area" over the blue, yellow and red buttons.
	static void GriffoirGame()
	{
		GameUi ui = GamePanel("Panel_griffoir", 1);
		GriffoirGameScript griffoirGame = Make.Add<GriffoirGameScript>("Griffoir_game", gamesRoot);
		SetGame(griffoirGame, ui);
		griffoirGame.tap_sound = GameSound("tap");
		griffoirGame.star_sound = GameSound("star");
		griffoirGame.panel_griffoir = ui.panel;
		griffoirGame.inside_panel = ui.inside;
		griffoirGame.progress_bar = ui.bars[0];
		griffoirGame.mySlider = ui.sliders[0];
		griffoirGame.applause_sound = GameSound("applause");
		griffoirGame.game_area = Make.Obj("game_area", ui.inside);
		griffoirGame.prefab_dot = Dot();
		griffoirGame.gold_label = Label("label_gold", ui.inside);
		string[] colors = { "blue", "yellow", "red" };
		griffoirGame.all_button = new Transform[3];
		griffoirGame.all_tween_color = new TweenColor[3];
		griffoirGame.all_small_explode = new ParticleSystem[3];
		griffoirGame.all_big_explode = new ParticleSystem[3];
		griffoirGame.all_heart = new UISprite[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject button = Make.Add<UISprite>("button_" + colors[i], ui.inside).gameObject;
			button.transform.localPosition = new Vector3(108 + 100 * i, 0, 0);
			griffoirGame.all_button[i] = button.transform;
			griffoirGame.all_tween_color[i] = button.AddComponent<TweenColor>();
			griffoirGame.all_small_explode[i] = Particles("small_explode", button);
			griffoirGame.all_big_explode[i] = Particles("big_explode", button);
			griffoirGame.all_heart[i] = Make.Add<UISprite>("heart_" + i, ui.inside);
		}
	}

	static GameObject Dot()
	{
		DotScript dot = Make.Add<DotScript>("dot");
		dot.sprite = dot.gameObject.AddComponent<UISprite>();
		dot.all_color = new Color[] { Color.blue, Color.yellow, Color.red };
		dot.audio_fail = GameSound("fail");
		Engine.MakePrefab(dot.gameObject);
		return dot.gameObject;
	}

	// Laser game: "laser" (LaserScript) points from the front of the room onto the floor (layer 19), the
	// kitten chases the dot and knocks down the pins (prefab, tag "quille") before the clock runs out.
	static void LaserGame()
	{
		GameUi ui = GamePanel("Panel_laser", 4);
		LaserGameScript laserGame = Make.Add<LaserGameScript>("Laser_game", gamesRoot);
		laserGame.transform.position = new Vector3(0, -0.4f, 1);
		SetGame(laserGame, ui);
		laserGame.tap_sound = GameSound("tap");
		laserGame.star_sound = GameSound("star");
		laserGame.panel_laser = ui.panel;
		laserGame.inside_panel = ui.inside;
		laserGame.all_progress_bar = ui.bars;
		laserGame.all_slider = ui.sliders;
		laserGame.applause_sound = GameSound("applause");
		laserGame.label_gold = Label("label_gold", ui.inside);
		laserGame.level_quille = Label("label_level", ui.inside);
		laserGame.tweenLevel = laserGame.level_quille.gameObject.AddComponent<TweenAlpha>();
		laserGame.tweenLevel.from = 0;
		laserGame.particle_touch = Particles("pin_explode", laserGame.gameObject);
		laserGame.clock = Make.Add<ClockScript>("clock", ui.inside);
		laserGame.clock.gameObject.AddComponent<UILabel>();
		laserGame.clock.label_color = new Color[] { new Color(1, 0.6f, 0), Color.red, Color.white };
		laserGame.circle_timer = GameTimer(ui.panel);
		laserGame.panel_timer = laserGame.circle_timer.transform.parent.gameObject;
		laserGame.prefab_quille = Pin();

		GameObject floor = Make.Obj("laser_floor", laserGame.gameObject, 19);
		floor.transform.position = new Vector3(4, -1.4f, 3);
		floor.AddComponent<BoxCollider>().size = new Vector3(40, 1, 40);

		// Active at first: its Start switches it off, so later launches find it ready.
		LaserScript laser = Make.Add<LaserScript>("laser", laserGame.gameObject);
		laser.transform.position = new Vector3(1.5f, 0.3f, -7.6f);
		laser.transform.rotation = Quaternion.Euler(18, 0, 0);
		laser.gameObject.AddComponent<LineRenderer>();
		laser.cameraFollow = cameraFollow;
		laser.tweenMenuBot = panelBot.all_progress;
		laser.laserGameScript = laserGame;
		laserGame.laserScript = laser;
		laser.laser_point = Make.Obj("laser_point", laserGame.gameObject).transform;
		laser.myRenderer = laser.laser_point.gameObject.AddComponent<Renderer>();
		laser.laser_standard = Make.Obj("laser_standard", laser.laser_point.gameObject);
		laser.laser_ball = Make.Obj("laser_ball", laser.laser_point.gameObject);
		laser.laser_standard.SetActive(false);
		laser.laser_ball.SetActive(false);
		laser.laser_point.gameObject.SetActive(false);
		laser.all_materials = new Material[5];
		for (int i = 0; i < 5; i++)
			laser.all_materials[i] = new Material { name = "laser_" + i };
		panelBot.laser = laser;
	}

	static GameObject Pin()
	{
		GameObject pin = Make.Obj("quille", null, 0, "quille");
		pin.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.5f, 0.2f);
		pin.AddComponent<Rigidbody>();
		pin.AddComponent<AudioSource>();
		QuilleScript script = pin.AddComponent<QuilleScript>();
		script.shadow = Make.Obj("shadow", pin);
		script.exclamation = Make.Obj("exclamation", pin);
		script.tap = new AudioClip[] { GameSound("pin_0"), GameSound("pin_1"), GameSound("pin_2") };
		Engine.MakePrefab(pin);
		return pin;
	}

	// Wool game: each cast gives a ball (prefab, tag "wool") the kitten runs after; the tin cans of a level
	// (LevelWoolScript) fall on "wool_ground" (tag "ground"), the last one brings the next level.
	static void WoolGame()
	{
		GameUi ui = GamePanel("Panel_wool", 4);
		WoolGameScript woolGame = Make.Add<WoolGameScript>("Wool_game", gamesRoot);
		SetGame(woolGame, ui);
		woolGame.star_sound = GameSound("star");
		woolGame.panel_wool = ui.panel;
		woolGame.inside_panel = ui.inside;
		woolGame.all_progress = ui.bars;
		woolGame.all_slider = ui.sliders;
		woolGame.applause_sound = GameSound("applause");
		woolGame.label_nbr_wool = Label("label_wool", ui.inside);
		woolGame.label_nbr_gold = Label("label_gold", ui.inside);
		woolGame.level_wool = Label("label_level", ui.inside);
		woolGame.tweenAlphaLevel = woolGame.level_wool.gameObject.AddComponent<TweenAlpha>();
		woolGame.tweenAlphaLevel.from = 0;
		woolGame.circle_timer = GameTimer(ui.panel);
		woolGame.panel_timer = woolGame.circle_timer.transform.parent.gameObject;

		GameObject ball = Make.Obj("wool_ball", null, 0, "wool");
		ball.transform.position = new Vector3(3, -0.75f, -3);
		ball.AddComponent<SphereCollider>().radius = 0.15f;
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<BallScript>();
		Engine.MakePrefab(ball);
		woolGame.prefab_wool = ball;

		woolGame.ground = Make.Obj("wool_ground", woolGame.gameObject, 0, "ground");
		woolGame.ground.transform.position = new Vector3(4, -1.4f, 3);
		woolGame.ground.AddComponent<BoxCollider>().size = new Vector3(40, 1, 40);
		foreach (WoolProtectScript.direction side in new[] { WoolProtectScript.direction.front, WoolProtectScript.direction.behind, WoolProtectScript.direction.side })
		{
			WoolProtectScript protect = Make.Add<WoolProtectScript>("protect_" + side, woolGame.ground);
			protect.currDirection = side;
			protect.gameObject.AddComponent<BoxCollider>();
		}
		woolGame.ground.SetActive(false);

		// Ten levels: the bar gains 0.1 a cleared level and gives its stars at 4, 7 and 10.
		woolGame.all_level = new GameObject[10];
		for (int i = 0; i < woolGame.all_level.Length; i++)
		{
			GameObject level = Make.Add<LevelWoolScript>("level_" + i, woolGame.gameObject).gameObject;
			for (int j = 0; j < 3 + i % 3; j++)
				TinCan("can_" + i + "_" + j, level, new Vector3(2 + 0.3f * j, -0.6f, 6));
			level.SetActive(false);
			woolGame.all_level[i] = level;
		}
		panelBot.wool = Make.Add<ActiveWoolScript>("wool_toy", woolGame.gameObject);
	}

	static void TinCan(string name, GameObject level, Vector3 position)
	{
		GameObject can = Make.Obj(name, level);
		can.transform.position = position;
		can.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.3f, 0.2f);
		can.AddComponent<Renderer>();
		can.AddComponent<Rigidbody>();
		can.AddComponent<AudioSource>().clip = GameSound("tin_can");
		can.AddComponent<TinCanScript>().particles = Particles("can_particles", can);
	}

	// A game panel under "UI Root", switched off: the inside, `levels` progress bars (switched off), the three
	// star sprites and their particles, and the three stars flying to the counter (switched off).
	static GameUi GamePanel(string name, int levels)
	{
		GameUi ui = new GameUi();
		ui.panel = Make.Obj(name, uiRoot);
		ui.inside = Make.Obj("inside", ui.panel);
		ui.bars = new GameObject[levels];
		ui.sliders = new UISlider[levels];
		for (int i = 0; i < levels; i++)
		{
			ui.sliders[i] = Make.Add<UISlider>("progress_bar_" + i, ui.inside);
			ui.bars[i] = ui.sliders[i].gameObject;
			ui.bars[i].SetActive(false);
		}
		ui.spriteStars = new UISprite[3];
		ui.particles = new ParticleSystem[3];
		ui.stars = new StarsScript[3];
		for (int i = 0; i < 3; i++)
		{
			ui.spriteStars[i] = Make.Add<UISprite>("star_" + i, ui.inside);
			ui.spriteStars[i].spriteName = "star_empty";
			ui.particles[i] = Particles("star_particles_" + i, ui.inside);
			StarsScript star = Make.Add<StarsScript>("star_fly_" + i, ui.panel);
			star.gameObject.AddComponent<TweenTransform>();
			star.gameObject.AddComponent<TweenRotation>();
			star.to = panelBot.count_stars.transform;
			star.tweenScaleButton = starBounce;
			star.trail = Particles("trail", star.gameObject);
			star.clip_poink = GameSound("poink");
			star.gameObject.SetActive(false);
			ui.stars[i] = star;
		}
		ui.panel.SetActive(false);
		return ui;
	}

	// The fields the five games share (set by name): the panels they hide, the stars of their panel.
	static void SetGame(MonoBehaviour game, GameUi ui)
	{
		Engine.Set(game, "panel_bot", panelBot);
		Engine.Set(game, "panel_top", panelTop);
		Engine.Set(game, "panel_tutorial", tutorialPanel);
		Engine.Set(game, "all_sprite_stars", ui.spriteStars);
		Engine.Set(game, "all_particles", ui.particles);
		Engine.Set(game, "all_stars", ui.stars);
	}

	static AudioClip GameSound(string name)
	{
		return new AudioClip { name = name };
	}

	// The "buy more" countdown of a game (switched off): its circle empties, then the game ends.
	static UISprite GameTimer(GameObject panel)
	{
		GameObject timer = Make.Obj("panel_timer", panel);
		UISprite circle = Make.Add<UISprite>("circle_timer", timer);
		timer.SetActive(false);
		return circle;
	}
}
