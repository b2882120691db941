/*
 * Collects battle statistics as they happen into one working report and hands out copies of it.
 * Game code calls the recording methods with a team index, and each method writes into that team's
 * slot of the working report. Every index must therefore be below the team count given at
 * construction. The GetReport overloads copy the working report together with the map's loaded
 * buildings, so the tracker can keep recording. Dead map objects are kept per team in a separate
 * list and are not part of any report.
 */
using System.Collections.Generic;

public class BattleTracker
{
	private List<List<MapObject>> deadThings;

	public BattleReport reportInProgress { get; private set; }

	public BattleTracker(int teamCount)
	{
		reportInProgress = new BattleReport(teamCount);
		deadThings = new List<List<MapObject>>();
		for (int i = 0; i < teamCount; i++)
		{
			deadThings.Add(new List<MapObject>());
		}
	}

	public BattleReport GetReport(string battleId, string attackableNodeId, AttackSource attackSource, WHDAGameSettings gameSettings)
	{
		return new BattleReport(reportInProgress, battleId, attackableNodeId, attackSource, gameSettings, Map.Instance.LoadedBuildings);
	}

	public BattleReport GetReport(string battleId, string attackableNodeId, AttackSource attackSource, WHDAGameSettings gameSettings, SkirmishSettings skirmishSettings)
	{
		return new BattleReport(reportInProgress, battleId, attackableNodeId, attackSource, gameSettings, skirmishSettings, Map.Instance.LoadedBuildings);
	}

	/// <summary>
	/// Merges with the newest entry only when both the rally zone and the unit id match. Deploying
	/// 3 of unit A at zone Z and then 2 more gives one entry of 5, but A, then B, then A again
	/// gives three entries.
	/// </summary>
	public void TroopDeployed(int team, CombatUnitData data, string rallyZoneGUID, int count)
	{
		List<UnitInfo> list = reportInProgress.deploymentRecords[team];
		if (list.Count > 0)
		{
			UnitInfo value = list[list.Count - 1];
			if (value.rallyzoneGUID == rallyZoneGUID && value.unitId == data.id)
			{
				value.units += count;
				// Storing the changed copy back is what updates the list when UnitInfo is a value
				// type.
				list[list.Count - 1] = value;
				return;
			}
		}
		list.Add(new UnitInfo(rallyZoneGUID, data.id, count));
	}

	/// <summary>
	/// Sums the units field across all of the team's death entries, so a team with none gives 0.
	/// </summary>
	public int GetTroopsKilled(int team)
	{
		int killed = 0;
		for (int i = 0; i < reportInProgress.deathRecords[team].Count; i++)
		{
			killed += reportInProgress.deathRecords[team][i].units;
		}
		return killed;
	}

	public void TroopKilled(int team, CombatUnitData data, string rallyZoneGUID, int count)
	{
		UnitInfo unitInfo = new UnitInfo(rallyZoneGUID, data.id, count);
		reportInProgress.deathRecords[team].Add(unitInfo);
		// Only the local player's team updates the killed-unit tally, which is split into hero and
		// troop by the entry's IsHero.
		if (team == GameManager.Instance.MyTeamIndex)
		{
			if (unitInfo.IsHero)
			{
				UserKilledAppManager.Instance.AddHeroKilled(rallyZoneGUID);
			}
			else
			{
				UserKilledAppManager.Instance.AddTroopKilled(rallyZoneGUID);
			}
		}
	}

	/// <summary>
	/// Mirrors TroopKilled, taking the team, rally zone and unit id from the controller. It removes
	/// from the local tally instead of adding to it.
	/// </summary>
	public void TroopResurrected(CreatureController controller, int count)
	{
		UnitInfo unitInfo = new UnitInfo(controller.RallyZoneID, controller.Definition.id, count);
		reportInProgress.resurrectionRecords[controller.TeamID].Add(unitInfo);
		if (controller.TeamID == GameManager.Instance.MyTeamIndex)
		{
			if (unitInfo.IsHero)
			{
				UserKilledAppManager.Instance.RemoveHeroKilled(controller.RallyZoneID);
			}
			else
			{
				UserKilledAppManager.Instance.RemoveTroopKilled(controller.RallyZoneID);
			}
		}
	}

	public void AddDeadThing(int teamID, MapObject deadThing)
	{
		deadThings[teamID].Add(deadThing);
	}

	/// <summary>
	/// Returns the tracker's own list, so changes made by the caller affect it.
	/// </summary>
	public List<MapObject> GetDeadThings(int team)
	{
		return deadThings[team];
	}

	/// <summary>
	/// Overwrites rather than adds, so only the last value given for each team is kept.
	/// </summary>
	public void EnergyRemaing(int team, int energy)
	{
		reportInProgress.energyRemaining[team] = energy;
	}

	public void BattleDuration(int duration)
	{
		reportInProgress.battleDuration = duration;
	}

	public void MortalBlowStruck(int team, string perpetratorType, string victimType)
	{
		reportInProgress.deathBlows[team].Add(new UnitDeathBlow(perpetratorType, victimType));
	}

	public void UpdatePoints(int team, int points)
	{
		reportInProgress.pointsAccrued[team] = points;
	}

	/// <summary>
	/// The first use of an id stores 1 and each later use adds one, so three uses leave 3.
	/// </summary>
	public void AbilityUsed(int team, string abilityId)
	{
		if (!reportInProgress.abilityCounts[team].ContainsKey(abilityId))
		{
			reportInProgress.abilityCounts[team].Add(abilityId, 1);
		}
		else
		{
			reportInProgress.abilityCounts[team][abilityId]++;
		}
	}

	public void GameEnded(BattleEndType endType)
	{
		reportInProgress.battleEndType = endType;
	}

	public void TeamHasWon(int team)
	{
		reportInProgress.winnerIndex = team;
	}
}
