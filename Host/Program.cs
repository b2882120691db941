using System;
using System.IO;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// The start: dotnet run --project Host -- SCENE [SCRIPT]. Builds the scene, then plays the script
	/// (stdin when none is given), one verb a line. Exits 1 when the game's code threw.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length == 0)
			{
				Console.WriteLine("usage: dotnet run --project Host -- SCENE [SCRIPT]; scenes: " + string.Join(", ", Scenes.Names));
				return 2;
			}
			PlayerPrefs.path = Environment.GetEnvironmentVariable("PLAYER_PREFS") ?? "PlayerPrefs.json";
			if (!Scenes.Build(args[0]))
			{
				Console.WriteLine("Unknown scene: " + args[0] + "; scenes: " + string.Join(", ", Scenes.Names));
				return 2;
			}
			using (TextReader script = args.Length > 1 ? File.OpenText(args[1]) : Console.In)
			{
				string line;
				while ((line = script.ReadLine()) != null)
				{
					Script.Run(line);
				}
			}
			PlayerPrefs.Save();
			return Engine.Exceptions.Count > 0 ? 1 : 0;
		}
	}
}
