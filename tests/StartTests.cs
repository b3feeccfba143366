using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void EveryScene_LoadsAndRuns()
	{
		foreach (string scene in new[] { "loading", "level", "shop", "shop_new", "shop_kitten", "slot_machine_level_new" })
		{
			Play.Launch("select_kitten=int:1", "kitten_count=int:1", "my_kittens0=int:0");
			Engine.Load(scene);
			Play.Input("wait 3");
		}
	}

	[Fact]
	public void NewPlayer_SeesTheKittenChoice()
	{
		Play.Launch();
		Assert.Equal("level", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("_Tutorial"));
	}
}
