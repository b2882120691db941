namespace TALROLOR.UI
{
	/// <summary>
	/// The button the UI handlers are written for.
	/// </summary>
	public class UIButton : UIButtonBasic
	{
	}
}
