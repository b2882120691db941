/*
 * Parses one gear bonus from an attribute type name and a value string into one of three kinds: an
 * attack effect, a resistance, or a flat integer modifier. Which of attackEffect and resistance is
 * non-null decides the kind. GetBonusStringForLevel and GetIcon check that and call the matching
 * per-level getter. A bonus only pays out once the gear level reaches levelAvailable, and below
 * that the getters return 0.
 */
using System;
using UnityEngine;

public class GearBonus 
{
    public AttributeType attributeType;
	public int modifier;
	public EffectStat attackEffect;
	public EffectStat resistance;
	public int levelAvailable = 1;

    public GearBonus(string typeName, string valueString, int levelAvailable)
	{
		this.levelAvailable = levelAvailable;

        // An unknown type name leaves attributeType null and every value field at its default.
        attributeType = GameDataManager.Instance.GetAttributeType(typeName);
        if(attributeType != null)
        {
			if(attributeType.id == "effect") {
				// Effect values are two parts joined by one hyphen, so 'a-b' splits into
				// {'a','b'}. Any other number of parts is logged and leaves attackEffect null.
				string[] effect = valueString.Split('-');
				if(effect.Length == 2) 
				{
					attackEffect = new EffectStat(effect[0], effect[1]);
				}
				else
				{
					Debug.LogError("attack effect in bad format!: " + valueString);
				}
			}else if(attributeType.id == "resistance") {
				string[] effect = valueString.Split('-');
				if(effect.Length == 2) 
				{
					resistance = new EffectStat(effect[0], effect[1]);
				}
				else
				{
					Debug.LogError("resistance effect in bad format!: " + valueString);
				}
			}
			else 
			{
				// If parsing fails, TryParse sets modifier to 0.
				if(!int.TryParse(valueString, out modifier))
				{
					Debug.LogError("Failed to parse int: " + valueString);
				}
			}
        }
	}

	public int GetModifierForLevel(int gearLevel)
	{
		int returnValue = 0;
		// Only plain modifiers are valid here. Effect and resistance bonuses log an error and give
		// 0.
		if(resistance == null && attackEffect == null)
		{
			if(IsBonusAvailable(gearLevel))
			{
				returnValue = modifier;
			}
		} else {
			Debug.LogError("you shouldn't be here");
		}
		return returnValue;
	}

	public int GetEffectForLevel(int gearLevel)
	{
		int returnValue = 0;
		// Requires an attack effect; any other bonus logs and gives 0.
		if(this.attackEffect != null) 
		{
			if(IsBonusAvailable(gearLevel))
			{
				returnValue = attackEffect.GetValue();
			}
		} else {
			Debug.LogError("you shouldn't be here");
		}
		return returnValue;
	}

	public int GetResistanceForLevel(int gearLevel)
	{
		int returnValue = 0;
		// Requires a resistance; any other bonus logs and gives 0.
		if(this.resistance != null) 
		{
			if(IsBonusAvailable(gearLevel))
			{
				returnValue = resistance.GetValue();
			}
		} else {
			Debug.LogError("you shouldn't be here");
		}
		return returnValue;
	}

	/// <summary>
	/// The value at gearLevel; when the next level is higher, the green part shows the gain at
	/// nextGearLevel.
	/// </summary>
	public string GetBonusStringForLevel(int gearLevel, int nextGearLevel)
	{
		// Resistance is checked before the attack effect.
		if(resistance != null)
		{
			int value = GetResistanceForLevel(gearLevel);
			if(nextGearLevel > gearLevel) 
			{
				return string.Format("{0}<color=green> + {1} %</color>", value, GetResistanceForLevel(nextGearLevel) - value);
			}
			return string.Format("+{0}%", value);
		}
		if(this.attackEffect != null)
		{
			int value = GetEffectForLevel(gearLevel);
			if(nextGearLevel > gearLevel)
			{
				return string.Format("{0}<color=green> + {1} %</color>", value, GetEffectForLevel(nextGearLevel) - value);
			}
			return string.Format("+{0}%", value);
		}

		// The value does not grow with level, so the green gain is either 0 or the whole modifier.
		// For example, with levelAvailable 4 and modifier 10, levels 3 and 5 give '0' plus a green
		// '+ 10'. A next level that is equal or lower gives the plain '+value' form.
		int modifierValue = GetModifierForLevel(gearLevel); 
		if(nextGearLevel > gearLevel)
		{
			return string.Format("{0}<color=green> + {1}</color>", modifierValue, GetModifierForLevel(nextGearLevel) - modifierValue);
		}
		return string.Format("+{0}", modifierValue);
	}

	public Texture GetIcon()
	{
		if(resistance != null)
		{
			return resistance.effect.GetIcon();
		}
		if(this.attackEffect != null)
		{
			return attackEffect.effect.GetIcon();
		}
		
		return attributeType.GetIcon();
	}

	/// <summary>
	/// The level is inclusive, so levelAvailable 1 means the bonus counts from level 1.
	/// </summary>
	public bool IsBonusAvailable(int gearLevel)
	{
		return gearLevel >= this.levelAvailable;
	}
}
