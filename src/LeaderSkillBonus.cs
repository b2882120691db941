/*
 * Looks up an attribute type, and an effect if one is named, at construction and exposes them with
 * the value. Description joins the effect name, the attribute's short name and the value, shown as
 * '+value%' or as a multiplier.
 */
using UnityEngine;
using Com.ValdeDor.Union;

public class LeaderSkillBonus 
{
	AttributeType attribute;
	Effect effect;
	int value;

	public LeaderSkillBonus(string attributeType, string effectType, int newValue)
	{
		attribute = GameDataManager.Instance.GetAttributeType(attributeType);
		// A null or empty effect name leaves effect null, so Description has no effect prefix.
		if(!string.IsNullOrEmpty(effectType))
		{
			effect = GameDataManager.Instance.GetEffect(effectType);
		}
		value = newValue;
	}

	public string Description
	{
		get
		{
			string returnValue = string.Empty;
			if(effect != null)
			{
				returnValue += effect.DisplayName + " ";
			}
			returnValue += attribute.ShortDisplayName;
			if(attribute.displayInPercentage)
			{
				returnValue += string.Format(" +{0}%", value);
			}
			else
			{
				// A value of 25 shows ' x1.25', and -50 shows ' x0.5'.
				returnValue += string.Format(" x{0}", (100.0d + value)/100.0);
			}
			return returnValue;
		}
	}
	
	public AttributeType AttributeType
	{
		get
		{
			return attribute;
		}
	}
	
	public Effect EffectType
	{
		get
		{
			return effect;
		}
	}

	public int Value
	{
		get
		{
			return value;
		}
	}
}
