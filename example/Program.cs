using System;
using UnityEngine;

/// <summary>Starts the game at the title scene and reads one command a line from standard input.</summary>
public static class Program
{
	public static void Main(string[] args)
	{
		for (int i = 0; i + 1 < args.Length; i++)
			if (args[i] == "--seed")
				UnityEngine.Random.seed = int.Parse(args[i + 1]);
		var host = new Host(Console.Out);
		host.Begin();
		string line;
		while (!host.Quit && (line = Console.ReadLine()) != null)
			host.Execute(line);
		// The engine writes the preferences out when the program ends.
		PlayerPrefs.Save();
	}
}
