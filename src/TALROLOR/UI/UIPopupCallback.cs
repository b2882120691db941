/*
 * Popup answers YES, NO or CANCEL, handed to a callback that receives the chosen result.
 */
namespace TALROLOR.UI {
	public enum UIPopupResult {
		YES, NO, CANCEL
	}
	
	public delegate void UIPopupCallback(UIPopupResult p);
}
