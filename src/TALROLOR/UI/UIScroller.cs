using UnityEngine;

namespace TALROLOR.UI {
	/// <summary>
	/// A scrolling list whose entries are its children.
	/// </summary>
	public class UIScroller : MonoBehaviour {
		/// <summary>
		/// Removes the entries; destroyEntries also destroys them.
		/// </summary>
		public void Clear(bool destroyEntries) {
			foreach (Transform entry in transform) {
				entry.SetParent(null, false);
				if (destroyEntries) {
					Destroy(entry.gameObject);
				}
			}
		}

		public void AddEntry(GameObject entry) {
			entry.transform.SetParent(transform, false);
		}
	}
}
