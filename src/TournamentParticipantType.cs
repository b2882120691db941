/// <summary>
/// Whether a tournament entrant is an individual (zero) or a chapter (one).
/// </summary>
public enum TournamentParticipantType
{
    INDIVIDUAL = 0,
    CHAPTER
}
