/// <summary>
/// Relic categories numbered zero to six, with RANDOM taking zero.
/// </summary>
public enum RELIC_TYPE {
	RANDOM = 0,
	Battle = 1,
	Base = 2,
	Assault = 3,
	Defence = 4,
	Warlord = 5,
	Tactics = 6
}
