using UnityEngine;

// Pieces every scene needs: the game settings, the main camera, the kitten body the shops, the bathroom and the dreams show.
static class Common
{
	// "_GameSettings": the money, kittens and items every script reads; the body material of each kitten type 0 to 6.
	// A scene that shows the money sets label_gold, label_emerald and count_stars.
	public static GameSettingsScript Settings()
	{
		GameSettingsScript settings = Make.Add<GameSettingsScript>("_GameSettings");
		settings.material_body = new Material[7];
		for (int i = 0; i < settings.material_body.Length; i++)
			settings.material_body[i] = new Material { name = "kitten_" + i };
		return settings;
	}

	// "Main Camera" (tag "MainCamera"): Camera.main for every raycast.
	public static Camera MainCamera(Vector3 position, Vector3 euler)
	{
		Camera cam = Make.Obj("Main Camera", null, 0, "MainCamera").AddComponent<Camera>();
		cam.fieldOfView = 60;
		cam.transform.position = position;
		cam.transform.rotation = Quaternion.Euler(euler);
		return cam;
	}

	// A kitten body that wears its saved look (KittenCustomizeScript): body renderer, the 24 shop items,
	// one pair of eyes (shown by default) and the shine of the bathroom.
	public static KittenCustomizeScript Kitten(string name, GameObject parent = null, int layer = 0, string tag = null)
	{
		GameObject kitten = Make.Obj(name, parent, layer, tag);
		kitten.AddComponent<Animator>();
		KittenCustomizeScript custo = kitten.AddComponent<KittenCustomizeScript>();
		custo.kitten_renderer = Make.Add<SkinnedMeshRenderer>("body", kitten);
		GameObject head = Make.Obj("stuff", kitten);
		custo.all_stuff = new GameObject[24];
		for (int i = 0; i < custo.all_stuff.Length; i++)
		{
			custo.all_stuff[i] = Make.Obj("stuff_" + i, head);
			custo.all_stuff[i].SetActive(false);
		}
		custo.new_stuff = new GameObject[0];
		custo.new_jewel = new GameObject[0];
		custo.new_glasses = new GameObject[0];
		custo.new_neck = new GameObject[0];
		custo.new_eyes = new GameObject[] { Make.Obj("eyes_0", kitten) };
		custo.shineParticles = new ParticleSystem[] { Make.Add<ParticleSystem>("shine", kitten) };
		return custo;
	}
}
