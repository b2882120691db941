using UnityEngine;
namespace TALROLOR{
namespace UI{
	/// <summary>
	/// This is the Popup Changed Listener
	/// </summary>
	public interface IPopupChangeListener{
		/// <summary>
		/// Takes no arguments, so listeners must query the popup state themselves.
		/// </summary>
		void OnPopupsChanged();
	}
}
}
