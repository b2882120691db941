/*
 * A gear category with a sort order and an icon loaded by id.
 */
using UnityEngine;

public class GearType : Displayable
{
    public int sortOrder;
	
	public override Texture GetIcon()
	{
		return ResourceManager.Load("Icons/GearTypes/" + id) as Texture;
	}
}
