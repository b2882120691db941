/// <summary>
/// A player's rank in a chapter.
/// </summary>
public enum CHAPTER_MEMBER_RANK
{
	NONE
}
