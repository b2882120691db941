/*
 * Contract for objects told through a parameterless handler when the language changes.
 */
using UnityEngine;
namespace TALROLOR.UI{
	public interface ILanguageChangeListener{
		void OnLanguageChangedHandler();
	}
}
