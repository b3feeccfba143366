using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

// A fresh launch of the game in this process: the engine emptied, the stand-ins and the game's
// static fields back to the values they had when the program started, PlayerPrefs emptied.
public static class Launch
{
	static Dictionary<FieldInfo, object> statics;

	public static void Fresh()
	{
		Engine.Reset();
		Stubs.Reset();
		PlayerPrefs.DeleteAll();
		if (statics == null)
		{
			Scenes.Register();
			statics = new Dictionary<FieldInfo, object>();
			foreach (Assembly assembly in new[] { typeof(GameSettingsScript).Assembly })
				foreach (Type type in assembly.GetTypes())
				{
					if (type.ContainsGenericParameters)
						continue;
					RuntimeHelpers.RunClassConstructor(type.TypeHandle);
					foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
						if (!field.IsLiteral && !field.IsInitOnly)
							statics[field] = field.GetValue(null) is Array array ? array.Clone() : field.GetValue(null);
				}
			return;
		}
		foreach (KeyValuePair<FieldInfo, object> pair in statics)
			pair.Key.SetValue(null, pair.Value is Array array ? array.Clone() : pair.Value);
	}

	// The first scene, as the phone loads it, then the frames until "level" is up.
	public static void Start()
	{
		Engine.Load("loading");
		for (int i = 0; i < 300 && Application.loadedLevelName != "level"; i++)
			Engine.Frame();
	}
}
