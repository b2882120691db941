using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace TALROLOR.UI
{
	/// <summary>
	/// The texts of the current language (PlayerPrefs "Language", english by default), from
	/// Assets/Data/Localization/LANGUAGE.json. A key without a text shows as the key.
	/// </summary>
	public class LocalizationManager : MonoBehaviour
	{
		public const string FOLDER = "Assets/Data/Localization";

		public static LocalizationManager Instance { get; private set; }

		public string CurrentLanguage { get; private set; }

		Dictionary<string, string> texts;

		void Awake()
		{
			Instance = this;
			CurrentLanguage = PlayerPrefs.GetString("Language", "english");
			texts = JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(Path.Combine(FOLDER, CurrentLanguage + ".json")));
		}

		public string GetText(string key)
		{
			string text;
			return key != null && texts.TryGetValue(key, out text) ? text : key;
		}

		/// <summary>
		/// With warnIfMissing, a key without a text is logged.
		/// </summary>
		public string GetText(string key, bool warnIfMissing)
		{
			if (warnIfMissing && (key == null || !texts.ContainsKey(key)))
			{
				Debug.LogWarning("No " + CurrentLanguage + " text for " + key);
			}
			return GetText(key);
		}
	}
}
