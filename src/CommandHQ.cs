/// <summary>
/// The base's headquarters.
/// </summary>
public class CommandHQ : BaseBuilding {
}
