using UnityEngine;

// Registers one builder per scene name that the game loads.
static class Scenes
{
	public static void Register()
	{
		Engine.Register("loading", LoadingScene.Build);
		Engine.Register("level", LevelScene.Build);
		Engine.Register("shop", ShopScene.Build);
		Engine.Register("shop_new", ShopNewScene.Build);
		Engine.Register("shop_items", ShopItemsScene.Build);
		Engine.Register("shop_kitten", ShopKittenScene.Build);
		Engine.Register("slot_machine_level_new", SlotMachineScene.Build);
		Engine.Register("bathroom", BathroomScene.Build);
		Engine.Register("run", RunScene.Build);
		Engine.Register("jump_snow", JumpSnowScene.Build);
		Engine.Register("woll", WollScene.Build);
	}
}
