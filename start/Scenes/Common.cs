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
		custo.all_stuff = Hidden("stuff_", 24, Make.Obj("stuff", kitten));
		custo.new_stuff = new GameObject[0];
		custo.new_jewel = new GameObject[0];
		custo.new_glasses = new GameObject[0];
		custo.new_neck = new GameObject[0];
		custo.new_eyes = new GameObject[] { Make.Obj("eyes_0", kitten) };
		custo.shineParticles = new ParticleSystem[] { Make.Add<ParticleSystem>("shine", kitten) };
		return custo;
	}

	// count objects prefix0, prefix1 ... under parent, switched off.
	public static GameObject[] Hidden(string prefix, int count, GameObject parent)
	{
		GameObject[] all = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			all[i] = Make.Obj(prefix + i, parent);
			all[i].SetActive(false);
		}
		return all;
	}

	// A FadingScript (on "Fading" or the given object): the fade to another scene.
	public static FadingScript Fading(GameObject go = null)
	{
		FadingScript fading = (go ?? Make.Obj("Fading")).AddComponent<FadingScript>();
		fading.fadeOutTexture = new Texture2D(1, 1) { name = "fade" };
		return fading;
	}

	// "Camera_interface" (CameraInterfaceScript): the NGUI camera whose touches the room ignores.
	public static void CameraInterface(GameObject root)
	{
		GameObject cameraInterface = Make.Obj("Camera_interface", root);
		cameraInterface.AddComponent<Camera>();
		cameraInterface.AddComponent<CameraInterfaceScript>();
	}

	// The emerald gift (layer 22, tag "emerald_gift") waiting off screen until something drops it; its number rises at textPosition.
	public static void EmeraldGift(Vector3 textPosition)
	{
		GameObject gift = Make.Obj("emerald_gift", null, 22, "emerald_gift");
		gift.transform.position = new Vector3(-9, 0, -17);
		gift.AddComponent<BoxCollider>().size = new Vector3(0.4f, 0.4f, 0.4f);
		gift.AddComponent<Rigidbody>();
		EmeraldGiftScript emerald = gift.AddComponent<EmeraldGiftScript>();
		emerald.obj = Make.Obj("emerald", gift);
		emerald.particles = Make.Add<ParticleSystem>("emerald_particles", gift);
		emerald.particles_shining = Make.Add<ParticleSystem>("emerald_shining", gift);
		emerald.clip = new AudioClip { name = "emerald" };
		emerald.goldtext = GoldText("emerald_text", textPosition);
	}

	// A number that rises where gold or an emerald is taken (GoldTextScript: UILabel, TweenPosition), hidden until then.
	public static GoldTextScript GoldText(string name, Vector3 position)
	{
		GameObject go = Make.Obj(name);
		go.transform.position = position;
		go.AddComponent<UILabel>();
		TweenPosition tween = go.AddComponent<TweenPosition>();
		tween.from = position;
		tween.to = position + new Vector3(0, 0.5f, 0);
		GoldTextScript text = go.AddComponent<GoldTextScript>();
		go.SetActive(false);
		return text;
	}
}
