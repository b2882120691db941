/// <summary>
/// Explicit values keep each type's number fixed; give any new type a new number.
/// </summary>
public enum LeaderBoardType {
	CHAPTER = 0,//unofficial, stored individually by kingdom
	WEEKLY = 1,//official, current week
	PLAYER = 2,
	FRIEND = 3,
	PLAYER_CHAPTER_INFO = 4,// NOT A LEADER BOARD, but uses this code to get default info when you don't have any results for your last highest info
	TOP_CHAPTERS_SKIRMISH = 5,
	TOP_CHAPTERS_CHAPTER = 6,
	SEARCH_CHAPTERS = 7,
	TOP_CHAPTERS_CHAPTER_DETAILS = 8,
	TOP_PLAYERS_CHAPTER_DETAILS = 9,
	FRIENDS_CHAPTER_DETAILS = 10
}
