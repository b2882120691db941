using System.Collections.Generic;
using UnityEngine;

namespace TALROLOR.UI
{
	/// <summary>
	/// Keeps one of the toggle buttons below it active: a button that becomes active deactivates the others.
	/// </summary>
	public class UIToggleGroup : MonoBehaviour
	{
		readonly List<UIToggleButton> buttons = new List<UIToggleButton>();

		public void SearchForToggleButtons()
		{
			buttons.Clear();
			buttons.AddRange(GetComponentsInChildren<UIToggleButton>(true));
		}

		public void DeselectAll()
		{
			foreach (UIToggleButton button in buttons)
			{
				button.IsActive = false;
			}
		}

		void OnToggleButtonActivated(UIToggleButton activated)
		{
			foreach (UIToggleButton button in buttons)
			{
				button.IsActive = button == activated;
			}
		}
	}
}
