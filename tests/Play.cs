using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A test's game: a fresh launch, as the start runs it, and its input script.
public static class Play
{
	// Launches the game (loading screen, then the room) with these PlayerPrefs already saved.
	public static void Launch(params string[] prefs)
	{
		global::Launch.Fresh();
		Prefs.Read(prefs);
		global::Launch.Start();
	}

	// A player past the tutorial with one kitten (type 0), awake, on day 1.
	public static readonly string[] Adopted = { "select_kitten=int:1", "kitten_count=int:1", "my_kittens0=int:0", "tutorial=int:15" };

	// That player's room, with these PlayerPrefs too, once its scripts have started.
	public static void Room(params string[] prefs)
	{
		Random.InitState(7);
		Launch(Adopted.Concat(prefs).ToArray());
		Input("wait 1");
	}

	// A panel is open once its scale is above 0.
	public static bool Open(string panel)
	{
		GameObject go = GameObject.Find(panel);
		return go != null && go.transform.localScale.x > 0;
	}

	public static void Input(params string[] lines)
	{
		foreach (string line in lines)
			Script.Run(line);
		Assert.Empty(Engine.Errors.Select(e => e.ToString()));
	}
}
