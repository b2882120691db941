/*
 * Holds a bonus definition's modifier type, display name and description. The name-only
 * constructor sets the type to Percent.
 */
using P31RestKit;
using UnityEngine;
using Com.P31.Union.RestModule.JsonData;
using Newtonsoft.Json;

public class BonusTypeData : DefinitionBase
{
	public BonusModifierType type;
	public string displayName;
	public string description;
	
	public BonusTypeData(string displayName)
	{
		this.type = BonusModifierType.Percent;
		this.displayName = displayName;
		this.description = "foo";
	}

	public BonusTypeData()
	{
	}
}
