/// <summary>
/// Which unit type struck down which.
/// </summary>
public class UnitDeathBlow
{
	public string perpetratorType;
	public string victimType;

	public UnitDeathBlow(string perpetratorType, string victimType)
	{
		this.perpetratorType = perpetratorType;
		this.victimType = victimType;
	}
}
