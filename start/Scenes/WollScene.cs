using UnityEngine;

// "woll": the keep-up ball game. A touch on the ball (layer 8, WollScript) scores and flicks it up; the ball
// hitting the floor ("bot") after more than three touches costs one of three lives, the last one shows the score
// panel and gold. The home button (WollPanelGameScript, or the back key) goes home.
static class WollScene
{
	public static void Build()
	{
		Common.Settings();
		Common.MainCamera(new Vector3(0, 1, -10), Vector3.zero);
		Make.Add<AdsManagerScript>("Ads_manager_google");

		// The wall behind the ball (layer 8): where a swipe may start before it reaches the ball.
		GameObject wall = Make.Obj("wall", null, 8);
		wall.transform.position = new Vector3(0, 1, 0);
		wall.AddComponent<BoxCollider>().size = new Vector3(30, 30, 0.1f);
		GameObject floor = Make.Obj("bot");
		floor.transform.position = new Vector3(0, -3, -5);
		floor.AddComponent<BoxCollider>().size = new Vector3(30, 0.1f, 30);

		GameObject root = Make.Obj("UI Root");
		GameObject panelGame = Make.Obj("Panel_game", root);
		Make.Add<WollPanelGameScript>("Button_home", root);
		UISprite tuto = Make.Add<UISprite>("tuto", panelGame);
		TweenPosition tutoTween = tuto.gameObject.AddComponent<TweenPosition>();
		tutoTween.from = new Vector3(0, -100, 0);
		tutoTween.to = new Vector3(0, 100, 0);

		WollScript ball = Make.Obj("woll", null, 8).AddComponent<WollScript>();
		ball.transform.position = new Vector3(0, 1, -5);
		ball.gameObject.AddComponent<SphereCollider>();
		ball.gameObject.AddComponent<Rigidbody>();
		ball.label_score = Make.Add<UILabel>("label_score", panelGame);
		ball.label_life = Make.Add<UILabel>("label_life", panelGame);
		ball.panel_score = RunScene.Score(root);
		ball.panel_game_go = panelGame;
		ball.sprite_tuto = tuto;
	}
}
