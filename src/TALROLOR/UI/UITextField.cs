using UnityEngine;

namespace TALROLOR.UI
{
	/// <summary>
	/// A text on screen: either a given text or a localization key's text, formatted with arguments.
	/// </summary>
	public class UITextField : MonoBehaviour
	{
		public string Text { get; private set; }

		static string Format(string text, object[] args)
		{
			return args == null || args.Length == 0 ? text : string.Format(text, args);
		}

		public void SetOverrideText(string text, params object[] args)
		{
			Text = Format(text, args);
		}

		public void SetLocalizationKey(string key, params object[] args)
		{
			Text = Format(LocalizationManager.Instance.GetText(key), args);
		}
	}
}
