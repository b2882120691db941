using UnityEngine;

/// <summary>
/// Actions a talent performs, numbered explicitly from zero to three.
/// </summary>
public enum TalentAction
{
	USE_TACTIC = 0,
	STATUS_EFFECT = 1,
	DEPLOY_TROOPS = 2,
	REFRESH_ABILITY = 3
}
