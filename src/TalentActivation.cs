/*
 * Events that activate a talent, with fixed numbers zero to three.
 */
using UnityEngine;

public enum TalentActivation {
	DEPLOYED = 0,
	DEATH = 1,
	ATTACK = 2,
	TACTIC_USE = 3
}
