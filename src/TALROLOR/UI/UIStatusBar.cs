using UnityEngine;

namespace TALROLOR.UI
{
	/// <summary>
	/// A bar filled from 0 to 1.
	/// </summary>
	public class UIStatusBar : MonoBehaviour
	{
		public float Value { get; set; }
	}
}
