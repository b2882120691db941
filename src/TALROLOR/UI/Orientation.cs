/*
 * Horizontal or vertical direction for UI layout, with HORIZONTAL as zero.
 */
namespace TALROLOR.UI{
	public enum Orientation{
		HORIZONTAL,
		VERTICAL
	}
}
