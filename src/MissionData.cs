/// <summary>
/// Holds the current mission's type and index; ExampleScene sets a fresh one.
/// </summary>
public class MissionData
{
    public enum MISSION_TYPE {NORMAL,DEFENSE};

    public MISSION_TYPE currentMissionType;
    public int missionIndex;
}
