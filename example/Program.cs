using System;
using UnityEngine;

/// <summary>
/// Starts the game as Unity's player would: builds the boot scene, then runs frames of 1/60 s until
/// GameManager has loaded the main menu, and prints what the boot restored.
/// </summary>
public static class Program
{
	public static int Main()
	{
		GameManager manager = BootScene.Build();
		while (Application.loadedLevel != 51 && Time.time < 10f) Host.Step(1f / 60f);
		Console.WriteLine("Saved level: " + manager.SavedLevelName);
		Console.WriteLine("Progress: " + manager.GameProgress + "%");
		Console.WriteLine("Average grade: " + manager.AverageGradeLetter);
		Console.WriteLine("Scene loaded: " + Application.loadedLevel + " after " + Time.time.ToString("0.00") + " s");
		return Application.loadedLevel == 51 && Host.Errors.Count == 0 ? 0 : 1;
	}
}
