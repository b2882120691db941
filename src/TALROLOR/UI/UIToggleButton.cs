using System.Linq;
using UnityEngine;

namespace TALROLOR.UI {
	/// <summary>
	/// interface for class that can toggle items from active to inactive with the UIToggleButtonGroup
	/// </summary>
	public interface UIToggleButton{
		bool IsActive { get; set; }
		/// <summary>
		/// Locked and IsActive are independent; nothing here links one to the other.
		/// </summary>
		bool Locked { get; set; }
	}
}
