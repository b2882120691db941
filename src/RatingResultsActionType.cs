/// <summary>
/// Outcomes of a rating prompt: none, or rating or feedback completed or declined.
/// </summary>
public enum RatingResultsActionType
{
    NONE,
    COMPLETED_RATE,
    COMPLETED_FEEDBACK,
    DECLINED_RATE,
    DECLINED_FEEDBACK
}
