using UnityEngine;

// "run": the run dream. The camera (RunCameraScript) runs forward carrying the kitten (RunKittenScript, a
// CharacterController in three lanes 2.97 apart); swipes on the touch plane (layer 8, RunFingerScript) move, jump and
// slide it. Four track pieces (RunGroundScript) 200 long lay out walls, jumps, slides and gold lines as the camera
// passes; the first one holds the tutorial (TutorialRunScript triggers and arrows). A wall ends the run: score panel
// and gold, retry for 2 emeralds or home (buttons calling the kitten's reset and go_home).
static class RunScene
{
	public static void Build()
	{
		Common.Settings();
		Camera cam = Common.MainCamera(new Vector3(0, 3.6f, 53.5f), Vector3.zero);
		RunCameraScript runCamera = cam.gameObject.AddComponent<RunCameraScript>();
		GameObject plane = Make.Obj("touch_plane", cam.gameObject, 8);
		plane.transform.localPosition = new Vector3(0, 0, 5);
		plane.AddComponent<BoxCollider>().size = new Vector3(20, 20, 0.01f);
		FadingScript fading = Common.Fading();
		Make.Add<AdsManagerScript>("Ads_manager_google");

		GameObject root = Make.Obj("UI Root");
		RunPanelGameScript panelGame = Make.Add<RunPanelGameScript>("Panel_game", root);
		panelGame.score = Make.Add<UILabel>("label_score", panelGame.gameObject);
		panelGame.gold = Make.Add<UILabel>("label_gold", panelGame.gameObject);
		RunFingerScript finger = panelGame.gameObject.AddComponent<RunFingerScript>();
		GameObject[] arrows = new GameObject[4];
		string[] ways = { "left", "right", "up", "down" };
		for (int i = 0; i < arrows.Length; i++)
		{
			arrows[i] = Make.Obj("arrow_" + ways[i], panelGame.gameObject);
			arrows[i].SetActive(false);
		}

		// The kitten runs in front of the camera, in its middle lane.
		KittenCustomizeScript custo = Common.Kitten("kitten", cam.gameObject, 0, "kitten");
		custo.transform.localPosition = new Vector3(0, -2, 7.728f);
		custo.gameObject.AddComponent<CharacterController>();
		RunKittenScript kitten = custo.gameObject.AddComponent<RunKittenScript>();
		kitten.panel_score = Score(root);
		kitten.run_camera = runCamera;
		kitten.run_finger = finger;
		kitten.all_arrow_tuto = arrows;
		kitten.fadingScript = fading;
		kitten.panel_game = panelGame;
		kitten.panelInApp = ShopScene.InApp(root);
		finger.kitten = kitten;
		RunColliderScript body = Make.Add<RunColliderScript>("kitten_collider", custo.gameObject);
		body.gameObject.AddComponent<BoxCollider>();
		body.kitten = kitten;
		body.panel_game = panelGame;

		// The pieces of track the grounds pool.
		GameObject wall = Piece("wall", "run_wall");
		GameObject jump = Piece("jump", "run_wall");
		RunJumpScript jumpScript = jump.AddComponent<RunJumpScript>();
		jumpScript.barrier = new GameObject[] { Make.Obj("barrier", jump) };
		jumpScript.bush = new GameObject[] { Make.Obj("bush", jump) };
		GameObject slide = Piece("slide_down", "run_portal");
		GameObject gold = Piece("gold", "gold");
		RunGoldLineScript line = Make.Add<RunGoldLineScript>("line_gold");
		line.gold_prefab = gold;
		foreach (GameObject prefab in new[] { wall, jump, slide, gold, line.gameObject })
			Engine.MakePrefab(prefab);

		// Ground i at z 200 * i (the fourth waits behind the start); lanes at local x -0.33, 0, 0.33 scaled to 2.97.
		runCamera.list_ground = new GameObject[4];
		runCamera.list_script = new RunGroundScript[4];
		for (int i = 0; i < 4; i++)
		{
			RunGroundScript ground = Make.Add<RunGroundScript>("Ground_" + i);
			ground.transform.position = new Vector3(0, -2, i < 3 ? 200 * i : -200);
			ground.transform.localScale = new Vector3(9, 0.1f, 200);
			ground.wall_prefab = wall;
			ground.jump_prefab = jump;
			ground.slide_down_prefab = slide;
			ground.line_gold_prefab = line.gameObject;
			ground.cube_at_start = true;
			ground.tutorial_area = i == 0;
			runCamera.list_ground[i] = ground.gameObject;
			runCamera.list_script[i] = ground;
		}
		Tutorial(runCamera.list_script[0], arrows);
	}

	// A track piece: a trigger box with the tag the kitten reads.
	static GameObject Piece(string name, string tag)
	{
		GameObject piece = Make.Obj(name, null, 0, tag);
		piece.AddComponent<BoxCollider>();
		return piece;
	}

	// The tutorial on the first ground: its obstacles and, for each swipe, a trigger showing the arrow (time slowed)
	// and one hiding it further on; the last one ends the tutorial (tuto_run 1) and hides its decor.
	static void Tutorial(RunGroundScript ground, GameObject[] arrows)
	{
		GameObject decor = Make.Obj("tutorial_decor");
		string[] ways = { "left", "right", "up", "down" };
		string[] tags = { "run_wall", "run_wall", "run_wall", "run_portal" };
		for (int i = 0; i < 4; i++)
		{
			float z = 70 + 20 * i;
			GameObject obstacle = Piece("tuto_obstacle_" + ways[i], tags[i]);
			obstacle.transform.parent = decor.transform;
			obstacle.transform.position = new Vector3(0, -1, z + 8);
			for (int done = 0; done < 2; done++)
			{
				TutorialRunScript trigger = Make.Add<TutorialRunScript>("tuto_" + ways[i] + (done == 1 ? "_done" : ""), decor);
				trigger.transform.position = new Vector3(0, 0, z + 12 * done);
				trigger.gameObject.AddComponent<BoxCollider>();
				trigger.arrow = arrows[i];
				trigger.activate = done == 0;
				trigger.last_one = i == 3 && done == 1;
				trigger.tutorial_decor_tuto = decor;
				trigger.groundTutorial = ground;
			}
		}
	}

	// "Panel_score" (PanelScoreScript): below the screen until its TweenPosition plays at the end.
	internal static PanelScoreScript Score(GameObject root)
	{
		TweenPosition tween = Make.Add<TweenPosition>("Panel_score", root);
		tween.from = new Vector3(0, -1000, 0);
		tween.to = Vector3.zero;
		tween.transform.localPosition = tween.from;
		tween.enabled = false;
		PanelScoreScript score = tween.gameObject.AddComponent<PanelScoreScript>();
		score.label_score = Make.Add<UILabel>("label_score", tween.gameObject);
		score.label_gold = Make.Add<UILabel>("label_gold", tween.gameObject);
		score.label_gold_fb_1 = Make.Add<UILabel>("label_gold_fb_1", tween.gameObject);
		score.label_gold_fb_2 = Make.Add<UILabel>("label_gold_fb_2", tween.gameObject);
		return score;
	}
}
