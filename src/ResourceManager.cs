using UnityEngine;

/// <summary>
/// Loads the game's assets by path.
/// </summary>
public class ResourceManager
{
	public static T Load<T>(string path) where T : Object
	{
		return Resources.Load<T>(path);
	}

	public static Object Load(string path)
	{
		return Resources.Load(path);
	}

	/// <summary>
	/// With logErrors, a path that gives nothing is logged.
	/// </summary>
	public static Object Load(string path, bool logErrors)
	{
		Object loaded = Resources.Load(path);
		if (loaded == null && logErrors)
		{
			Debug.LogError("Could not load resource: " + path);
		}
		return loaded;
	}
}
