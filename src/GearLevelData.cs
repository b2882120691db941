using Newtonsoft.Json;

/// <summary>
/// Takes all the data from the CSV for a given gearscore level and lets you access it
/// </summary>
public class GearLevelData : ICSVReadable
{
    public string id;
    public int equipCost;
    public int resaleValue;
    public int enhancementCost;
    public int enhancementSuccessRate;
	
	public GearLevelData() { }	
	
	public string GetId(){
		return id;
	}
}
