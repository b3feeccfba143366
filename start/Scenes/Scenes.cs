using UnityEngine;

// Registers one builder per scene name that the game loads.
static class Scenes
{
	// The start prints each scene as it loads.
	public static bool Verbose;

	static void Add(string name, System.Action build)
	{
		Engine.Register(name, () =>
		{
			if (Verbose)
				System.Console.WriteLine("scene " + name);
			build();
		});
	}

	public static void Register()
	{
		Add("loading", LoadingScene.Build);
		Add("level", LevelScene.Build);
		Add("shop", ShopScene.Build);
		Add("shop_new", ShopNewScene.Build);
		Add("shop_items", ShopItemsScene.Build);
		Add("shop_kitten", ShopKittenScene.Build);
		Add("slot_machine_level_new", SlotMachineScene.Build);
		Add("bathroom", BathroomScene.Build);
		Add("run", RunScene.Build);
		Add("jump_snow", JumpSnowScene.Build);
		Add("woll", WollScene.Build);
	}
}
