using UnityEngine;

/// 
/// Represents Gear's and Creature's attunements, for which they are Strong or Weak against Elements
/// 
public class Element : Displayable
{
    public int sortOrder;
	public Color color;

	/// <summary>
	/// Private, so the FromString lookup for this type never finds it.
	/// </summary>
	private void colorFromString(string colorString)
	{
		string[] colorArray = colorString.Split(',');
		// Expects at least three comma-separated floats, with alpha forced to 1, for example
		// "1,0.5,0" gives orange. Fewer parts throw.
		Color newColor = new Color(float.Parse(colorArray[0]), float.Parse(colorArray[1]), float.Parse(colorArray[2]), 1.0f);
		color = newColor;
	}

	public override Texture GetIcon()
	{
		return ResourceManager.Load<Texture>("Icons/Elements/" + id);
	}

	public GameObject GetFuseParticle()
	{
		// Expects a prefab named after the element id with the suffix _spirit.
		return ResourceManager.Load<GameObject>("Particles/FusionAndAscension/" + id + "_spirit");
	}
}
