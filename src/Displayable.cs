using UnityEngine;

/// <summary>
/// A definition that is shown with an icon.
/// </summary>
public abstract class Displayable
{
	public string id;

	public abstract Texture GetIcon();
}
