using UnityEngine;

// Scenes "shop" and "shop_new": the accessory shop (PanelShopScript) with its four categories of ElementShopScript
// items, the kitten that wears them (KittenCustomizeScript), the emerald and gold in-app panels.
static class ShopScene
{
	// Items 0..23, six a category: four locked by day and bought with gold, the last two with emeralds.
	static readonly int[] prices = { 300, 600, 900, 1200, 15, 30 };

	public static void Build()
	{
		GameSettingsScript settings = Common.Settings();
		KittenCustomizeScript kitten = Common.Kitten("kitten");
		FadingScript fading = Common.Fading();

		GameObject root = Make.Obj("UI Root");
		Money(settings, root);
		PanelShopScript shop = Make.Add<PanelShopScript>("Panel_shop", root);
		GameObject panel = shop.gameObject;
		shop.kitten = kitten.gameObject;
		shop.fadingScript = fading;
		shop.caisse_sound = new AudioClip { name = "caisse" };

		// Categories: necklaces 0-5, hats 6-11, glasses 12-17, ears 18-23; hats are shown first.
		shop.necklace = Category("Necklace", panel, 0, KittenCustomizeScript.marker.neck, kitten);
		shop.hat = Category("Hat", panel, 6, KittenCustomizeScript.marker.hat, kitten);
		shop.glass = Category("Glass", panel, 12, KittenCustomizeScript.marker.glass, kitten);
		shop.ears = Category("Ears", panel, 18, KittenCustomizeScript.marker.ears, kitten);
		shop.necklace.SetActive(false);
		shop.glass.SetActive(false);
		shop.ears.SetActive(false);

		// Price and buy button, or the day the picked item unlocks.
		shop.parent_buy = Make.Obj("Buy", panel);
		shop.price_and_buy = Make.Obj("Price", shop.parent_buy);
		shop.price_label = Make.Add<UILabel>("Label_price", shop.price_and_buy);
		shop.sprite_money = Make.Add<UISprite>("Sprite_money", shop.price_and_buy);
		shop.button_buy = Make.Obj("Button_buy", shop.price_and_buy);
		shop.button_day = Make.Obj("Button_day", shop.parent_buy);
		shop.label_day = Make.Add<UILabel>("Label_day", shop.button_day);
		shop.button_day.SetActive(false);

		// Kitten switcher, hidden with a single kitten: each side's head and its tab moving down when not selected.
		shop.multiple_cat = Make.Obj("Multiple_cat", panel);
		shop.sprite_side = new UISprite[2];
		shop.kitten_tween_pos = new TweenPosition[2];
		for (int i = 0; i < 2; i++)
		{
			shop.sprite_side[i] = Make.Add<UISprite>("Side_" + i, shop.multiple_cat);
			TweenPosition tab = shop.sprite_side[i].gameObject.AddComponent<TweenPosition>();
			tab.from = new Vector3(i * 120, i == 0 ? 0 : -20, 0);
			tab.to = new Vector3(i * 120, i == 0 ? -20 : 0, 0);
			tab.transform.localPosition = tab.from;
			shop.kitten_tween_pos[i] = tab;
		}

		shop.tweenPositionItemPurchasedPanel = Purchased(panel);
		PanelInAppScript[] inApps = InApps(root);
		shop.panelInApp = inApps[0];
		shop.panelInAppGold = inApps[1];
	}

	// "Item purchased" banner, coming down from above the screen.
	internal static TweenPosition Purchased(GameObject panel)
	{
		TweenPosition tween = Make.Add<TweenPosition>("Panel_purchased", panel);
		tween.from = new Vector3(0, 600, 0);
		tween.to = new Vector3(0, 300, 0);
		tween.transform.localPosition = tween.from;
		return tween;
	}

	// One category: a "none" entry (-1, takes the item off) and its six items, named shop_item_<reference>.
	static GameObject Category(string name, GameObject panel, int first, KittenCustomizeScript.marker marker, KittenCustomizeScript kitten)
	{
		GameObject category = Make.Obj(name, panel);
		Element("shop_item_none_" + name.ToLower(), category, -1, 0, false, marker, kitten);
		for (int i = 0; i < 6; i++)
			Element("shop_item_" + (first + i), category, first + i, prices[i], i >= 4, marker, kitten);
		return category;
	}

	static void Element(string name, GameObject category, int reference, int price, bool emerald, KittenCustomizeScript.marker marker, KittenCustomizeScript kitten)
	{
		ElementShopScript element = Make.Add<ElementShopScript>(name, category);
		element.reference = reference;
		element.price = price;
		element.emerald = emerald;
		element.marker = marker;
		element.kitten_custo = kitten;
	}

	// The money shown at the top: "label_gold" and "label_emerald".
	internal static GameObject Money(GameSettingsScript settings, GameObject root)
	{
		GameObject top = Make.Obj("Panel_top", root);
		settings.label_gold = Make.Add<UILabel>("label_gold", top);
		settings.label_emerald = Make.Add<UILabel>("label_emerald", top);
		return top;
	}

	// "Panel_InApp" (closed): the emerald packs of the store, each with its price label, and the store's
	// Purchaser behind its buttons.
	internal static PanelInAppScript InApp(GameObject root)
	{
		TweenScale tween = Make.Panel("Panel_InApp", root);
		PanelInAppScript inApp = tween.gameObject.AddComponent<PanelInAppScript>();
		inApp.all_product_id = new string[] { "50_emeralds", "100_emerald", "200_emerald", "500_emerald", "1000_emerald" };
		inApp.all_label_price = new UILabel[inApp.all_product_id.Length];
		for (int i = 0; i < inApp.all_product_id.Length; i++)
			inApp.all_label_price[i] = Make.Add<UILabel>("Label_price_" + inApp.all_product_id[i], tween.gameObject);
		tween.gameObject.AddComponent<CompleteProject.Purchaser>();
		return inApp;
	}

	// "Panel_InApp" and "Panel_InApp_gold" (closed: gold packs bought with emeralds, PanelGoldsScript, no store
	// products), closed together by PanelManagerScript on "UI Root".
	internal static PanelInAppScript[] InApps(GameObject root)
	{
		PanelInAppScript inApp = InApp(root);
		TweenScale gold = Make.Panel("Panel_InApp_gold", root);
		PanelInAppScript[] inApps = { inApp, gold.gameObject.AddComponent<PanelInAppScript>() };
		inApps[1].all_product_id = new string[0];
		inApps[1].all_label_price = new UILabel[0];
		gold.gameObject.AddComponent<PanelGoldsScript>().clip = new AudioClip { name = "gold" };
		root.AddComponent<PanelManagerScript>().all_panels = new TweenScale[] { inApp.GetComponent<TweenScale>(), gold };
		return inApps;
	}
}

// "shop_new": the same accessory shop.
static class ShopNewScene
{
	public static void Build()
	{
		ShopScene.Build();
	}
}
