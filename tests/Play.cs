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

	public static void Input(params string[] lines)
	{
		foreach (string line in lines)
			Script.Run(line);
		Assert.Empty(Engine.Errors.Select(e => e.ToString()));
	}
}
