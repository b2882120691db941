using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>
	/// Each test starts on an empty engine, in the repository's folder (where Assets/ is), with its own
	/// PlayerPrefs file, and can read what the game logged.
	/// </summary>
	public abstract class Stage : IDisposable
	{
		readonly StringWriter log = new StringWriter();
		readonly TextWriter console = Console.Out;

		protected Stage()
		{
			string dir = AppContext.BaseDirectory;
			while (!File.Exists(Path.Combine(dir, "Game.csproj")))
			{
				dir = Path.GetDirectoryName(dir);
			}
			Directory.SetCurrentDirectory(dir);
			Engine.Reset();
			PlayerPrefs.path = Path.GetTempFileName();
			PlayerPrefs.DeleteAll();
			Console.SetOut(log);
		}

		protected string Log
		{
			get { return log.ToString(); }
		}

		protected static void Frames(int count)
		{
			for (int i = 0; i < count; i++)
			{
				Engine.Frame();
			}
		}

		public virtual void Dispose()
		{
			Console.SetOut(console);
			File.Delete(PlayerPrefs.path);
			Assert.Empty(Engine.Exceptions);
		}
	}
}
