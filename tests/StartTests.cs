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

	[Fact]
	public void NewPlayer_SeesTheKittenChoice()
	{
		Play.Launch();
		Assert.Equal("level", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("_Tutorial"));
	}
}

public class FirstKittenTests
{
	[Fact]
	public void ChosenKitten_LivesOnItsOwn_AndComesBackNextLaunch()
	{
		Play.Launch();
		Play.Input("tap kitten_tuto_001", "click _Tutorial valid_kitten", "wait 2");
		KittenControllerScript kitten = GameSettingsScript.first_kitten;
		Vector3 start = kitten.transform.position;
		var states = new System.Collections.Generic.HashSet<KittenControllerScript.state>();
		for (int i = 0; i < 60; i++)
		{
			Play.Input("wait 1");
			states.Add(kitten.curr_state);
		}
		Assert.NotEqual(start, kitten.transform.position);
		Assert.True(states.Count > 1);
		Assert.InRange(kitten.transform.position.z, -10f, 10f);

		string[] saved = Prefs.Lines().ToArray();
		Play.Launch(saved);
		Assert.NotNull(GameSettingsScript.first_kitten);
		Assert.Null(GameObject.Find("kitten_tuto_001"));
	}
}
