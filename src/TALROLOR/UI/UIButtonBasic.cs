using UnityEngine;

namespace TALROLOR.UI
{
	/// <summary>
	/// A button: a tap tells its parents by OnGUIButtonPressed and OnGUIButtonClicked with the button,
	/// unless it is disabled.
	/// </summary>
	public class UIButtonBasic : MonoBehaviour
	{
		public bool Disabled { get; set; }

		void OnClicked()
		{
			if (Disabled)
			{
				return;
			}
			SendMessageUpwards("OnGUIButtonPressed", this, SendMessageOptions.DontRequireReceiver);
			SendMessageUpwards("OnGUIButtonClicked", this, SendMessageOptions.DontRequireReceiver);
		}
	}
}
