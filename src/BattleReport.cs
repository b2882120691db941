/*
 * Holds the per-team statistics of one battle, copies them into snapshots, and turns them into an
 * end-of-game result with no rewards. Every per-team collection is a list indexed by team number.
 * The team-count constructor fills each of those lists with one empty entry per team, and the
 * tracker writes into those slots during play. The copy constructors take such a working report
 * plus the battle's identity, settings and building list. They produce a copy whose inner lists
 * and dictionaries are new objects, so later recording does not change a snapshot. GetFakeResult
 * then reads this data to build the result.
 */
using System.Collections.Generic;
using System.Linq;

public class BattleReport
{
	/// <summary>
	/// The outer index is the team number, and each inner list holds that team's deployment entries
	/// in the order they were recorded.
	/// </summary>
	public List<List<UnitInfo>> deploymentRecords;
	public List<List<UnitInfo>> deathRecords;
	public List<List<UnitInfo>> resurrectionRecords;
	public List<List<UnitDeathBlow>> deathBlows;
	/// <summary>
	/// For each team, counts how many times each ability id was used.
	/// </summary>
	public List<Dictionary<string, int>> abilityCounts;
	/// <summary>
	/// For each team, the latest score written. GetFakeResult copies these into endingScores.
	/// </summary>
	public List<int> pointsAccrued;
	public List<int> energyRemaining;
	public int battleDuration;
	/// <summary>
	/// Holds the winning team's index. It stays 0 until it is set, so team 0 reads as the winner by
	/// default.
	/// </summary>
	public int winnerIndex;
	public BattleEndType battleEndType;
	public List<string> mapBuildings;
	public ReplayPlaybackData replay;
	public string battleId;
	public string attackableNodeId;
	public AttackSource attackSource;
	public WHDAGameSettings gameSettings;
	public SkirmishSettings skirmishSettings;

	/// <summary>
	/// Leaves every collection null, so a report built this way needs its fields assigned before
	/// any per-team access.
	/// </summary>
	public BattleReport()
	{
	}

	public BattleReport(int teamCount)
	{
		deploymentRecords = new List<List<UnitInfo>>();
		deathRecords = new List<List<UnitInfo>>();
		resurrectionRecords = new List<List<UnitInfo>>();
		deathBlows = new List<List<UnitDeathBlow>>();
		abilityCounts = new List<Dictionary<string, int>>();
		pointsAccrued = new List<int>();
		energyRemaining = new List<int>();
		// Each loop appends exactly teamCount entries, so valid team indexes run from 0 to
		// teamCount - 1. A count of zero or less leaves all the lists empty.
		for (int i = 0; i < teamCount; i++)
		{
			deploymentRecords.Add(new List<UnitInfo>());
		}
		for (int i = 0; i < teamCount; i++)
		{
			deathRecords.Add(new List<UnitInfo>());
		}
		for (int i = 0; i < teamCount; i++)
		{
			resurrectionRecords.Add(new List<UnitInfo>());
		}
		for (int i = 0; i < teamCount; i++)
		{
			deathBlows.Add(new List<UnitDeathBlow>());
		}
		for (int i = 0; i < teamCount; i++)
		{
			abilityCounts.Add(new Dictionary<string, int>());
		}
		for (int i = 0; i < teamCount; i++)
		{
			pointsAccrued.Add(0);
		}
		for (int i = 0; i < teamCount; i++)
		{
			energyRemaining.Add(0);
		}
	}

	/// <summary>
	/// Copies the per-team records one level deep: each inner list is rebuilt with ToList and each
	/// dictionary is built anew, so adding to the source afterwards leaves this copy unchanged. The
	/// battle identity, settings and buildings come from the arguments rather than from the source.
	/// </summary>
	public BattleReport(BattleReport source, string battleId, string attackableNodeId, AttackSource attackSource, WHDAGameSettings gameSettings, IList<string> loadedBuildings)
	{
		deploymentRecords = new List<List<UnitInfo>>(source.deploymentRecords.Select((List<UnitInfo> x) => x.ToList()));
		deathRecords = new List<List<UnitInfo>>(source.deathRecords.Select((List<UnitInfo> x) => x.ToList()));
		resurrectionRecords = new List<List<UnitInfo>>(source.resurrectionRecords.Select((List<UnitInfo> x) => x.ToList()));
		deathBlows = new List<List<UnitDeathBlow>>(source.deathBlows.Select((List<UnitDeathBlow> x) => x.ToList()));
		abilityCounts = new List<Dictionary<string, int>>(source.abilityCounts.Select((Dictionary<string, int> x) => new Dictionary<string, int>(x)));
		pointsAccrued = new List<int>(source.pointsAccrued);
		winnerIndex = source.winnerIndex;
		battleEndType = source.battleEndType;
		this.battleId = battleId;
		this.attackableNodeId = attackableNodeId;
		this.attackSource = attackSource;
		this.gameSettings = gameSettings;
		// The building list is copied as well, so a later change to the list passed in does not
		// show up here.
		mapBuildings = new List<string>(loadedBuildings);
		energyRemaining = new List<int>(source.energyRemaining);
		battleDuration = source.battleDuration;
	}

	/// <summary>
	/// Makes the same copy as the overload above and also stores the skirmish settings.
	/// </summary>
	public BattleReport(BattleReport source, string battleId, string attackableNodeId, AttackSource attackSource, WHDAGameSettings gameSettings, SkirmishSettings skirmishSettings, IList<string> loadedBuildings)
	{
		deploymentRecords = new List<List<UnitInfo>>(source.deploymentRecords.Select((List<UnitInfo> x) => x.ToList()));
		resurrectionRecords = new List<List<UnitInfo>>(source.resurrectionRecords.Select((List<UnitInfo> x) => x.ToList()));
		deathRecords = new List<List<UnitInfo>>(source.deathRecords.Select((List<UnitInfo> x) => x.ToList()));
		deathBlows = new List<List<UnitDeathBlow>>(source.deathBlows.Select((List<UnitDeathBlow> x) => x.ToList()));
		abilityCounts = new List<Dictionary<string, int>>(source.abilityCounts.Select((Dictionary<string, int> x) => new Dictionary<string, int>(x)));
		pointsAccrued = new List<int>(source.pointsAccrued);
		winnerIndex = source.winnerIndex;
		battleEndType = source.battleEndType;
		this.battleId = battleId;
		this.attackableNodeId = attackableNodeId;
		this.attackSource = attackSource;
		this.gameSettings = gameSettings;
		this.skirmishSettings = skirmishSettings;
		mapBuildings = new List<string>(loadedBuildings);
		energyRemaining = new List<int>(source.energyRemaining);
		battleDuration = source.battleDuration;
	}

	/// <summary>
	/// Sets every bonus, earned and delta value to zero, then fills in the battle id, node, scores,
	/// winner and players from this report.
	/// </summary>
	public EndOfGameResult GetFakeResult()
	{
		EndOfGameResult endOfGameResult = new EndOfGameResult();
		endOfGameResult.BonusFlawlessShards = 0;
		endOfGameResult.BonusGlory = 0;
		endOfGameResult.BonusGreaterShards = 0;
		endOfGameResult.BonusLesserShards = 0;
		endOfGameResult.BonusMunitions = 0;
		endOfGameResult.BonusPower = 0;
		endOfGameResult.DeltaHonorBadges = 0;
		endOfGameResult.DeltaRankLevel = 0;
		endOfGameResult.EarnedFlawlessShards = 0;
		endOfGameResult.EarnedGlory = 0;
		endOfGameResult.EarnedGreaterShards = 0;
		endOfGameResult.EarnedLesserShards = 0;
		endOfGameResult.EarnedMunitions = 0;
		endOfGameResult.EarnedPower = 0;
		endOfGameResult.battle_id = battleId;
		endOfGameResult.endingScores = pointsAccrued.ToArray();
		// Player ids and names follow the order of gameSettings.playerSettings. This needs
		// gameSettings to be set, as the copy constructors do.
		endOfGameResult.playerIDs = gameSettings.playerSettings.Select((WarhammerPlayerSetup x) => x.playerId).ToArray();
		endOfGameResult.playerNames = gameSettings.playerSettings.Select((WarhammerPlayerSetup x) => x.playerName).ToArray();
		// Unit lists are read from team 0 only, so the report must have at least one team.
		endOfGameResult.EnemyUnitsDestroyed = deathRecords[0];
		endOfGameResult.metSecondaryObjective = false;
		endOfGameResult.nodeID = attackableNodeId;
		endOfGameResult.TroopsDeployed = deploymentRecords[0];
		endOfGameResult.TroopsDestroyed = deathRecords[0];
		endOfGameResult.victorIndex = winnerIndex;
		return endOfGameResult;
	}
}
