using System.Collections.Generic;

/// <summary>
/// A battle's settings: its players.
/// </summary>
public class WHDAGameSettings
{
	public List<WarhammerPlayerSetup> playerSettings = new List<WarhammerPlayerSetup>();
}
