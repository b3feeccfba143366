using UnityEngine;

// "shop_kitten": the kitten shop (PanelShopKittenScript), a carousel of the seven kinds of kitten turned by the
// arrows, adopting the shown one for 100 emeralds.
static class ShopKittenScene
{
	public static void Build()
	{
		GameSettingsScript settings = Common.Settings();
		FadingScript fading = Common.Fading();

		// The carousel rests on the first kitten (position 0).
		TweenRotation carousel = Make.Add<TweenRotation>("Carousel");
		carousel.from = carousel.to = new Vector3(6, 0, 0);
		carousel.transform.rotation = Quaternion.Euler(carousel.from);

		GameObject root = Make.Obj("UI Root");
		ShopScene.Money(settings, root);
		PanelShopKittenScript shop = Make.Add<PanelShopKittenScript>("Panel_shop_kitten", root);
		shop.fadingScript = fading;
		shop.tweenRotation = carousel;
		shop.leftArrow = Make.Obj("Arrow_left", shop.gameObject);
		shop.leftArrow.SetActive(false);
		shop.rightArrow = Make.Obj("Arrow_right", shop.gameObject);
		shop.ui_buy = Make.Obj("Buy", shop.gameObject);
		shop.sound_buy = new AudioClip { name = "buy" };
		shop.panelInapp = ShopScene.InApp(root);
	}
}
