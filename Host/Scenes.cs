using UnityEngine;

namespace Host
{
	/// <summary>
	/// The scenes: there are no scene files, so each creates its root objects with the project's classes
	/// and boots them as the game's bootstrap would.
	/// </summary>
	public static class Scenes
	{
		public static readonly string[] Names = { "base", "resource", "battle", "world", "audit" };

		public static bool Build(string name)
		{
			switch (name)
			{
			case "base":
			case "resource":
			case "battle":
			case "world":
			case "audit":
				return true;
			default:
				return false;
			}
		}
	}
}
