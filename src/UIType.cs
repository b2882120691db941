/// <summary>
/// Screen contexts for the UI, explicitly numbered from NONE at zero to REPLAY at six.
/// </summary>
public enum UIType {
	NONE = 0,
	OUR_PLAYER_BASE = 1,
	RESROUCE_BASE_BUILDING = 2,
	RECON = 3,
	ATTACK = 4,
	MULTIPLAYER_COMPETITIVE_ATTACK = 5,
	REPLAY = 6
}
