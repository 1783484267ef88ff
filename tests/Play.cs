using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Starts the game as the player does, from cleared PlayerPrefs.</summary>
static class Play
{
	public static void Start (int scene, Action before = null)
	{
		PlayerPrefs.DeleteAll ();
		Scenes.Setup ();
		before?.Invoke ();
		Engine.Boot (scene);
	}

	/// <summary>What the game prints while it does something.</summary>
	public static string Output (Action act)
	{
		TextWriter console = Console.Out;
		var output = new StringWriter ();
		Console.SetOut (output);
		try
		{
			act ();
		}
		finally
		{
			Console.SetOut (console);
		}
		return output.ToString ();
	}

	public static T Get<T> (string name) => GameObject.Find (name).GetComponent<T> ();
	public static bool Hidden (string name) => Get<Animator> (name).GetBool ("hide");
}
