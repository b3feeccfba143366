using UnityEngine;

// "slot_machine_level_new": the slot machine (PanelGameCasinoScript) with three reels and its lever
// (LevierCasinoScript): grab the handle (layer 27) and pull it down over the board (layer 8) to spin.
static class SlotMachineScene
{
	public static void Build()
	{
		GameSettingsScript settings = Common.Settings();
		Common.MainCamera(new Vector3(0, 0, -10), Vector3.zero);

		GameObject root = Make.Obj("UI Root");
		// The money and the stars the spins cost (hidden at none).
		GameObject top = ShopScene.Money(settings, root);
		settings.count_stars = Make.Add<CountStarsScript>("stars", top);
		settings.count_stars.label_nbr = Make.Add<UILabel>("label_stars", settings.count_stars.gameObject);
		PanelGameCasinoScript game = Make.Add<PanelGameCasinoScript>("Panel_game", root);
		Common.Fading(game.gameObject);

		// Each reel is two strips of the ten symbols, 660 apart.
		game.allItems = new Transform[6];
		for (int reel = 0; reel < 3; reel++)
		{
			GameObject parent = Make.Obj("Reel_" + (reel + 1), root);
			for (int strip = 0; strip < 2; strip++)
			{
				Transform items = Make.Obj("Items_" + (strip + 1), parent).transform;
				items.localPosition = new Vector3(0, strip * 660, 0);
				game.allItems[reel * 2 + strip] = items;
			}
		}
		game.all_spin = new AudioSource[3];
		for (int i = 0; i < 3; i++)
			game.all_spin[i] = Make.Add<AudioSource>("Spin_" + (i + 1), game.gameObject);
		game.valid_sound = new AudioClip { name = "valid" };
		game.victory_sound = new AudioClip { name = "victory" };
		game.artifice_particles = Make.Add<ParticleSystem>("Artifice", root);
		game.panel_buy = Make.Panel("Panel_buy", root);

		// The lever turns on its pivot, below and behind its handle; at rest it leans up toward the camera.
		LevierCasinoScript lever = Make.Add<LevierCasinoScript>("Levier");
		lever.transform.position = new Vector3(3, -1, 0);
		lever.transform.rotation = Quaternion.Euler(-45, 180, 0);
		lever.panelGame = game;
		lever.sound = new AudioClip[] { new AudioClip { name = "levier" }, new AudioClip { name = "levier_grab" } };
		GameObject handle = Make.Obj("Levier_handle", lever.gameObject, 27);
		handle.transform.localPosition = new Vector3(0, 0, 1.5f);
		handle.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		handle.AddComponent<BoxCollider>();

		// The board in front of the lever (layer 8): the touch point the lever looks at while pulled.
		GameObject board = Make.Obj("Board", null, 8);
		board.transform.position = new Vector3(3, 0, -1.5f);
		board.AddComponent<BoxCollider>().size = new Vector3(20, 20, 0.1f);
	}
}
