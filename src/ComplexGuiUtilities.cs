using UnityEngine;

/// <summary>
/// Helpers for building UI from views.
/// </summary>
public static class ComplexGuiUtilities
{
	public static void destoryAllChildren(Transform parent)
	{
		foreach (Transform child in parent)
		{
			Object.Destroy(child.gameObject);
		}
	}

	public static T createGameObjectAndGetComponent<T>(string path) where T : Component
	{
		return InstantiateGameObject<T>(ResourceManager.Load<GameObject>(path));
	}

	public static T InstantiateGameObject<T>(GameObject prefab) where T : Component
	{
		var instance = (GameObject)Object.Instantiate(prefab);
		instance.name = prefab.name;
		return instance.GetComponent<T>();
	}

	/// <summary>
	/// The element at index, or the default for an index outside the array.
	/// </summary>
	public static T GetSafe<T>(T[] array, int index)
	{
		return array != null && index >= 0 && index < array.Length ? array[index] : default(T);
	}
}
