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
		//TEMP Engine.Register("shop_items", ShopItemsScene.Build);
		Engine.Register("shop_kitten", ShopKittenScene.Build);
		Engine.Register("slot_machine_level_new", SlotMachineScene.Build);
		//TEMP Engine.Register("bathroom", BathroomScene.Build);
		//TEMP Engine.Register("run", RunScene.Build);
		//TEMP Engine.Register("jump_snow", JumpSnowScene.Build);
		//TEMP Engine.Register("woll", WollScene.Build);
	}
}
