using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void EveryScene_LoadsAndRuns()
	{
		foreach (string scene in new[] { "loading", "level", "shop", "shop_new", "shop_items", "shop_kitten", "slot_machine_level_new", "bathroom", "run", "jump_snow", "woll" })
		{
			Play.Launch("select_kitten=int:1", "kitten_count=int:1", "my_kittens0=int:0");
			Engine.Load(scene);
			Play.Input("wait 3");
		}
	}

	// The prefs a run leaves, read by the next launch as the start's prefs file is.
	[Fact]
	public void ChosenKitten_ComesBackNextLaunch()
	{
		Play.Launch();
		Play.Input("tap kitten_tuto_001", "click _Tutorial valid_kitten", "wait 2");
		Play.Launch(Prefs.Lines().ToArray());
		Assert.NotNull(GameSettingsScript.first_kitten);
		Assert.Null(GameObject.Find("kitten_tuto_001"));
	}
}
