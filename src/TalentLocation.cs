/*
 * Where a talent applies, from NONE at zero through HQ at seven.
 */
using UnityEngine;

public enum TalentLocation {
	NONE = 0,
    CENTERED = 1,
	RANDOM = 2,
	ALL = 3,
	ALL_FRIENDLY = 4,
	ALL_ENEMY = 5,
	HERO = 6,
	HQ = 7
}
