/*
 * Keeps the open popup GameObjects and a list of listeners, and Awake sets the static instance.
 * RegisterPopup calls each listener's OnPopupsChanged, and UnregisterPopup does so when it removes
 * a popup.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TALROLOR.UI {
	/// <summary>
	/// Counts the open popups; listeners are told each time one opens or closes.
	/// </summary>
	public class UIPopupManager : MonoBehaviour {
		static UIPopupManager instance;

		readonly List<GameObject> popups = new List<GameObject>();
		readonly List<IPopupChangeListener> listeners = new List<IPopupChangeListener>();

		public static UIPopupManager Instance { get { return instance; } }

		public static bool HasInstance { get { return instance != null; } }

		public int NumPopups { get { return popups.Count; } }

		void Awake() {
			instance = this;
		}

		public void AddListener(IPopupChangeListener listener) {
			listeners.Add(listener);
		}

		public void RemoveListener(IPopupChangeListener listener) {
			listeners.Remove(listener);
		}

		public void RegisterPopup(GameObject popup) {
			popups.Add(popup);
			NotifyListeners();
		}

		public void UnregisterPopup(GameObject popup) {
			// Removing a popup that is not in the list notifies nobody.
			if (popups.Remove(popup)) {
				NotifyListeners();
			}
		}

		void NotifyListeners() {
			// A copy is iterated so that a listener can add or remove listeners inside
			// OnPopupsChanged.
			foreach (IPopupChangeListener listener in listeners.ToArray()) {
				listener.OnPopupsChanged();
			}
		}
	}
}
