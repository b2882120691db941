/*
 * Holds one finished battle's outcome as plain fields: player ids, names and scores, whether the
 * secondary objective was met, which units were deployed or lost, and per-currency amounts.
 */
using System.Collections.Generic;

/// <summary>
/// What a battle earned, as the end-of-game screen shows it.
/// </summary>
public class EndOfGameResult
{
	public string battle_id;
	public string nodeID;
	public int victorIndex;
	public int[] endingScores;
	public string[] playerIDs;
	public string[] playerNames;
	public bool metSecondaryObjective;
	public List<UnitInfo> TroopsDeployed;
	public List<UnitInfo> TroopsDestroyed;
	public List<UnitInfo> EnemyUnitsDestroyed;
	/// <summary>
	/// Bonus and Earned amounts are separate fields per currency; nothing here adds them into a
	/// total.
	/// </summary>
	public int BonusFlawlessShards, BonusGlory, BonusGreaterShards, BonusLesserShards, BonusMunitions, BonusPower;
	public int EarnedFlawlessShards, EarnedGlory, EarnedGreaterShards, EarnedLesserShards, EarnedMunitions, EarnedPower;
	public int DeltaHonorBadges, DeltaRankLevel;
}
