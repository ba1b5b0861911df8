/// <summary>
/// Serializable record of one mission: name, description and completion flag.
/// </summary>
[System.Serializable]
public class Missions
{
	public string m_missionName;
	
	public string m_description;

	public int isMissionCompleted;
	
	public Missions()
	{
	}
}
