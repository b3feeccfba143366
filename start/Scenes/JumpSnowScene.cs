using UnityEngine;

// "jump_snow": the snow dream. The first tap launches the kitten (BellGameScript, a Rigidbody) up into eight groups
// of bells (BellGenerateBellScript) stacked 10 apart; a bell it touches (BellScript) scores 50, explodes and bounces
// it; a group it passes moves 80 up. The camera follows it up (SmoothFollowScript). Falling onto "loose" (below the
// camera) ends the round past 250 points: score panel and gold, retry for 2 emeralds or home (the kitten's
// reset_game and go_home). The side portals (BellTeleportScript) swap each other's side.
static class JumpSnowScene
{
	public static void Build()
	{
		Common.Settings();
		Camera cam = Common.MainCamera(new Vector3(0, 0, -13), Vector3.zero);
		GameObject loose = Make.Obj("loose", cam.gameObject);
		loose.transform.localPosition = new Vector3(0, -6, 10);
		loose.AddComponent<BoxCollider>().size = new Vector3(20, 1, 5);
		FadingScript fading = Common.Fading();
		Make.Add<AdsManagerScript>("Ads_manager_google");
		Make.Add<ParticleSystem>("explode");

		GameObject root = Make.Obj("UI Root");
		Common.CameraInterface(root);
		BellPanelGameScript panelGame = Make.Add<BellPanelGameScript>("Panel_game", root);
		panelGame.score = Make.Add<UILabel>("label_score", panelGame.gameObject);
		panelGame.tutorial_snow = Make.Obj("tutorial_snow", panelGame.gameObject);

		// The kitten waits on the ground for the first tap.
		KittenCustomizeScript custo = Common.Kitten("kitten", null, 0, "kitten");
		custo.transform.position = new Vector3(0, -2, -3);
		custo.gameObject.AddComponent<BoxCollider>();
		custo.gameObject.AddComponent<Rigidbody>();
		BellGameScript kitten = custo.gameObject.AddComponent<BellGameScript>();
		kitten.myCamera = cam.transform;
		kitten.panel_score = RunScene.Score(root);
		kitten.panel_game = panelGame;
		kitten.fadingScript = fading;
		kitten.panelInApp = ShopScene.InApp(root);
		SmoothFollowScript follow = cam.gameObject.AddComponent<SmoothFollowScript>();
		follow.cat = custo.transform;
		follow.offset = 2;

		// The bell (tag "bell", a trigger) the groups pool.
		GameObject bell = Make.Obj("bell", null, 0, "bell");
		bell.AddComponent<SphereCollider>();
		bell.AddComponent<BellScript>().clip = new AudioClip { name = "bell" };
		Engine.MakePrefab(bell);
		for (int i = 0; i < 8; i++)
		{
			BellGenerateBellScript group = Make.Add<BellGenerateBellScript>("Bells_" + i);
			group.transform.position = new Vector3(0, 3 + 10 * i, -3);
			group.gameObject.AddComponent<BoxCollider>().size = new Vector3(15, 10, 1);
			group.prefab_bell = bell;
			group.first_one = i == 0;
			if (i == 0)
				kitten.firstBellGenerate = group;
		}

		// The portals at both sides, each sending to the other.
		BellTeleportScript left = Portal("teleport_left", -7.5f);
		BellTeleportScript right = Portal("teleport_right", 7.5f);
		left.to = right;
		right.to = left;
	}

	static BellTeleportScript Portal(string name, float x)
	{
		BellTeleportScript portal = Make.Add<BellTeleportScript>(name);
		portal.transform.position = new Vector3(x, 0, -3);
		portal.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.5f, 1000, 1);
		return portal;
	}
}
