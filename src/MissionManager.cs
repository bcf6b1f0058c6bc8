using System.Collections.Generic;

/// <summary>
/// Holds the current mission and counts each target reported to it, by name.
/// </summary>
public static class MissionManager
{
    public static MissionData missionData = new MissionData();
    public static readonly Dictionary<string, int> targetCounts = new Dictionary<string, int>();

    public static void ProcessTarget(string target)
    {
        int count;
        targetCounts.TryGetValue(target, out count);
        targetCounts[target] = count + 1;
    }
}
