using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Runs the start on typed commands, from a fresh engine and game state, and looks at what it left.
static class Play
{
	static StringWriter output;

	public static string Output { get { return output.ToString (); } }

	static Dictionary<FieldInfo, object> initial;

	// Puts every static field of the engine, the services and the game back as it was first read;
	// a collection comes back empty.
	static void Reset ()
	{
		initial = initial ?? typeof (GameManger).Assembly.GetTypes ().Where (t => !t.IsGenericTypeDefinition)
			.SelectMany (t => t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			.Where (f => !f.IsLiteral && !f.IsInitOnly).ToDictionary (f => f, f => f.GetValue (null));
		foreach (var field in initial)
			field.Key.SetValue (null, field.Value is IEnumerable ? Activator.CreateInstance (field.Key.FieldType) : field.Value);
	}

	// Starts the program on these commands, as a new user would.
	public static void Start (params string[] commands)
	{
		Reset ();
		output = new StringWriter ();
		Console.SetOut (output);
		Console.SetIn (new StringReader (string.Join ("\n", commands)));
		Program.Main ();
	}

	public static void Then (params string[] commands)
	{
		foreach (var command in commands)
			Program.Run (command);
	}

	// From the splash to level n with its engine started.
	public static void Level (int n)
	{
		Start ("wait 4", "MainMneuManager LevelSelection " + n, "wait 4", "GameManger Button RemoveINS", "GameManger Button StartEngine");
	}

	// An object of the loaded scenes by name, active or not.
	public static GameObject Object (string name)
	{
		return Engine.objects.First (o => o.name == name);
	}

	public static bool Shown (string name)
	{
		return Object (name).activeInHierarchy;
	}

	public static int Scene { get { return Application.loadedLevel; } }
}
