/*
 * Pairs a targeting restriction enum with team IDs, where 2 stands for both teams.
 */
using UnityEngine;

public enum TargetMode {
	Unrestricted,
	EnemyOnly,
	FriendlyOnly
}

public enum TargetTeamIDs{
	Team0 = 0,
	Team1 = 1,
	BothTeams = 2
}
