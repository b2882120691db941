/*
 * Player-owned gear with a server id, the creature it is equipped to and a seen flag. Only members
 * marked JsonProperty are serialized, and SetSeen clears the flag and raises OnChanged.
 */
using Com.P31.Union.RestModule.JsonData;
using Newtonsoft.Json;
using UnityEngine;

public delegate void UpdatedPlayerGearEvent(PlayerGear updatedGear);

[JsonObject(MemberSerialization.OptIn)]
public class PlayerGear : Gear
{
	[JsonProperty]
	public int id;
	[JsonProperty]
	public Integer equipCreatureID;
	[JsonProperty]
	private bool isNew = true;
	
	public event UpdatedPlayerGearEvent OnChanged;

	[JsonConstructor]
	public PlayerGear() : base()
	{
	}

	public PlayerGear (int id, string gearName, int gearLevel) : base (gearName, gearLevel)
	{
		this.id = id;
	}
	
	public override bool IsNew()
	{
		return isNew;
	}
	
	public void SetSeen()
	{
		isNew = false;

		if(OnChanged != null)
		{
			OnChanged(this);
		}
	}
}
