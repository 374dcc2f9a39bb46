/// <summary>
/// One timed mission, from missionconfig; time is its length in seconds.
/// </summary>
public class MissionConfig
{
    public int id;
    public string name;
    public string desc;
    public int reward;
    public int time;
}
