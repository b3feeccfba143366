using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

// The start: loads the loading screen (which loads "level"), runs frames at 30 a second of game
// time and plays the input script read from standard input, one device event a line.
// With a file argument, PlayerPrefs are read from it at launch and written to it at the end.
public static class Program
{
	public static int Main(string[] args)
	{
		string file = args.Length > 0 ? args[0] : null;
		Scenes.Verbose = true;
		Launch.Fresh();
		if (file != null && File.Exists(file))
			Prefs.Read(File.ReadAllLines(file));
		Launch.Start();
		string line;
		while ((line = Console.ReadLine()) != null)
			Script.Run(line);
		Engine.Run(1f);
		List<string> prefs = Prefs.Lines();
		Console.WriteLine("PlayerPrefs:");
		foreach (string pref in prefs)
			Console.WriteLine(pref);
		if (file != null)
			File.WriteAllLines(file, prefs);
		return Engine.Errors.Count == 0 ? 0 : 1;
	}
}

// PlayerPrefs as lines "key=type:value", sorted by key.
public static class Prefs
{
	public static List<string> Lines()
	{
		return PlayerPrefs.All().Select(pair => pair.Key + "=" + Kind(pair.Value) + ":" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture)).ToList();
	}

	static string Kind(object value)
	{
		return value is int ? "int" : value is float ? "float" : "string";
	}

	public static void Read(IEnumerable<string> lines)
	{
		foreach (string line in lines)
		{
			int eq = line.IndexOf('=');
			int colon = line.IndexOf(':', eq + 1);
			if (eq < 0 || colon < 0)
				continue;
			string key = line.Substring(0, eq), kind = line.Substring(eq + 1, colon - eq - 1), value = line.Substring(colon + 1);
			if (kind == "int")
				PlayerPrefs.SetInt(key, int.Parse(value, CultureInfo.InvariantCulture));
			else if (kind == "float")
				PlayerPrefs.SetFloat(key, float.Parse(value, CultureInfo.InvariantCulture));
			else
				PlayerPrefs.SetString(key, value);
		}
	}
}
