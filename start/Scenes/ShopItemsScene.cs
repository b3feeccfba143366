using UnityEngine;

// "shop_items": the item shop (PanelShopItemScript): four tabs of ItemShopItemsScript buttons (wool, laser, kibble,
// litter), the picked item's preview, power, price or unlock day, and the in-app panels.
static class ShopItemsScene
{
	// Item-shop references of each tab (GameSettingsScript.items), cheapest first; the last one or two cost emeralds.
	static readonly int[][] tabs = { new[] { 0, 1, 2, 13 }, new[] { 5, 3, 4, 14, 10, 11 }, new[] { 6, 7, 8, 9 }, new[] { 20, 21, 22, 23 } };
	static readonly string[] tabNames = { "Panel_wool", "Panel_laser", "Panel_food", "Panel_poop" };
	static readonly int[] goldPrices = { 100, 300, 600, 900 };
	static readonly int[] emeraldPrices = { 20, 40 };

	public static void Build()
	{
		GameSettingsScript settings = Common.Settings();
		FadingScript fading = Common.Fading();

		GameObject root = Make.Obj("UI Root");
		ShopScene.Money(settings, root);
		PanelShopItemScript shop = Make.Add<PanelShopItemScript>("Panel_shop", root);
		GameObject panel = shop.gameObject;
		shop.fadingScript = fading;
		shop.caisse_sound = new AudioClip { name = "caisse" };

		// The preview of each reference 0..23, all hidden until picked.
		shop.reference_go = Common.Hidden("item_", 24, Make.Obj("Items", panel));

		// The tabs; wool is open first, as the selected category starts at wool.
		shop.priceItems = new int[24];
		shop.panel_items = new GameObject[4];
		for (int t = 0; t < tabs.Length; t++)
		{
			shop.panel_items[t] = Make.Obj(tabNames[t], panel);
			int emeralds = tabs[t].Length == 6 ? 2 : 1;
			for (int i = 0; i < tabs[t].Length; i++)
			{
				int reference = tabs[t][i];
				bool emerald = i >= tabs[t].Length - emeralds;
				ItemShopItemsScript button = Make.Add<ItemShopItemsScript>("item_button_" + reference, shop.panel_items[t]);
				button.reference = reference;
				button.emerald = emerald;
				shop.priceItems[reference] = emerald ? emeraldPrices[i - (tabs[t].Length - emeralds)] : goldPrices[i];
			}
			shop.panel_items[t].SetActive(t == 0);
		}

		// The picked item's power (stat icon, pluses, gold bonus), hidden until an item is picked.
		shop.parentStatsButton = Make.Obj("Stats", panel);
		shop.spriteStat = Make.Add<UISprite>("Sprite_stat", shop.parentStatsButton);
		shop.labelStat = Make.Add<UILabel>("Label_stat", shop.parentStatsButton);
		shop.labelBonusGold = Make.Add<UILabel>("Label_bonus_gold", shop.parentStatsButton);
		shop.parentStatsButton.SetActive(false);

		// Price with the buy button, or the locked day, hidden until an item is picked.
		shop.parentBuyButton = Make.Obj("Buy", panel);
		shop.labelPrice = Make.Add<UILabel>("Label_price", shop.parentBuyButton);
		shop.sprite_gold = Make.Add<UISprite>("Sprite_money", shop.parentBuyButton);
		shop.all_button = new GameObject[] { Make.Obj("Button_buy", shop.parentBuyButton), Make.Obj("Button_day", shop.parentBuyButton) };
		shop.label_day = Make.Add<UILabel>("Label_day", shop.all_button[1]);
		shop.all_button[1].SetActive(false);
		shop.parentBuyButton.SetActive(false);

		shop.tweenPositionItemPurchasedPanel = ShopScene.Purchased(panel);
		PanelInAppScript[] inApps = ShopScene.InApps(root);
		shop.panelInapp = inApps[0];
		shop.panelInappGold = inApps[1];
	}
}
