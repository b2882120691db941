/*
 * Contract for UI drop targets that report whether they are active and receive add, remove, grab
 * and drop calls for a draggable.
 */
using UnityEngine;
namespace TALROLOR.UI {
	public interface UIDraggableTarget {
		
		bool IsActive();

		void OnDraggableAdd(UIDraggable d);

		void OnDraggableRemove (UIDraggable d);

		void OnDraggableGrab(UIDraggable d);

		void OnDraggableDrop(UIDraggable d);
	}
}
