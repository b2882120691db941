using UnityEngine;

namespace TALROLOR.UI
{
	/// <summary>
	/// A scrolling list whose entries are its children.
	/// </summary>
	public class UIScroller : MonoBehaviour
	{
		/// <summary>
		/// Removes the entries; destroyEntries also destroys them.
		/// </summary>
		public void Clear(bool destroyEntries)
		{
			for (int i = transform.childCount - 1; i >= 0; i--)
			{
				Transform entry = transform.GetChild(i);
				entry.SetParent(null, false);
				if (destroyEntries)
				{
					Destroy(entry.gameObject);
				}
			}
		}

		public void AddEntry(GameObject entry)
		{
			entry.transform.SetParent(transform, false);
		}
	}
}
