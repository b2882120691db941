/*
 * Alignment for scrolled objects: left, center or right, LEFT being zero.
 */
using UnityEngine;
namespace TALROLOR.UI{
	public enum ScrollObjectAlignment{
		LEFT,
		CENTER,
		RIGHT
	}
}
