using System.Collections.Generic;

/// <summary>
/// Helpers called as methods of strings, lists, dictionaries and any object.
/// </summary>
public static class ExtensionMethods {
	public static bool IsNullOrEmpty(this string value) {
		return string.IsNullOrEmpty(value);
	}

	public static bool IsNullOrEmpty<T>(this ICollection<T> collection) {
		return collection == null || collection.Count == 0;
	}

	/// <summary>
	/// Removes a random element and returns it.
	/// </summary>
	public static T removeRandomElement<T>(this List<T> list) {
		int index = UnityEngine.Random.Range(0, list.Count);
		T element = list[index];
		list.RemoveAt(index);
		return element;
	}

	public static TValue RemoveAndReturn<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key) {
		TValue value = dictionary[key];
		dictionary.Remove(key);
		return value;
	}

	public static string ToStringSafe(this object value) {
		return value == null ? "null" : value.ToString();
	}

	public static ShieldSource ShieledSource(this DamageRedirectionInstance? redirect) {
		return redirect.Value.source;
	}
}
