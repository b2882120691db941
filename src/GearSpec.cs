/*
 * A compact gear reference made of name and level. FromPlayerGear builds it by copying gearName
 * and Level, and it does not carry the player gear's id.
 */
using UnityEngine;
using Newtonsoft.Json;

public class GearSpec 
{
	public string grId;
	public int lvl;

	public GearSpec ()
	{
	}

	public override string ToString()
	{
		return string.Format ("[GearSpec id: {0} lvl: {1}]", grId, lvl);
	}

	public static GearSpec FromPlayerGear(PlayerGear source)
	{
		GearSpec returnValue = new GearSpec();
		returnValue.grId = source.gearName;
		returnValue.lvl = source.Level;
		return returnValue;
	}
}
