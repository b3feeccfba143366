using UnityEngine;

// "bathroom": the kitten covered in soap bubbles (layer 15, SoapScript) under the shower's water (WaterParticlesScript):
// each drop that hits a bubble washes it off and raises the fur; after 70 the kitten shines, once no bubble is left
// it shakes, the "clean" banner comes down and sometimes an emerald gift pops out. A back button goes home.
static class BathroomScene
{
	public static void Build()
	{
		Common.Settings();
		Common.MainCamera(new Vector3(0, 1, -10), new Vector3(5, 0, 0));

		// The kitten being washed (its first kitten's look) and the bubbles on its fur.
		KittenCustomizeScript kitten = Common.Kitten("kitten");
		kitten.transform.position = new Vector3(0, 0, -6);
		KittenStatsScript stats = kitten.gameObject.AddComponent<KittenStatsScript>();
		for (int i = 0; i < 80; i++)
		{
			GameObject soap = Make.Obj("soap_" + i, kitten.gameObject, 15);
			soap.transform.localPosition = new Vector3((i % 10 - 4.5f) * 0.1f, (i / 10) * 0.1f, -0.3f);
			soap.AddComponent<SphereCollider>();
			soap.AddComponent<SoapScript>();
		}

		// The shower's water: the driver delivers its particle contacts ("collide water soap_N").
		WaterParticlesScript water = Make.Add<WaterParticlesScript>("water");
		water.transform.position = new Vector3(0, 3, -6);
		water.star = Make.Add<ParticleSystem>("stars", kitten.gameObject);
		water.star_head = Make.Add<ParticleSystem>("stars_head", kitten.gameObject);
		water.kitten_animator = kitten.GetComponent<Animator>();
		water.kitten_custo = kitten;
		water.kittenStats = stats;

		// UI: the "clean" banner (comes down from above the screen) and the way home.
		GameObject root = Make.Obj("UI Root");
		water.tween_clean = Make.Add<TweenPosition>("Panel_clean", root);
		water.tween_clean.from = new Vector3(0, 600, 0);
		water.tween_clean.to = new Vector3(0, 200, 0);
		water.tween_clean.transform.localPosition = water.tween_clean.from;
		Make.Add<WollPanelGameScript>("Button_home", root);

		// The emerald gift, off screen until the shake drops it in front of the kitten.
		Common.EmeraldGift(new Vector3(0, 0.7f, -7.5f));
	}
}
