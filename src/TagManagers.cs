/// <summary>
/// Tag strings set on the player and fence objects and matched by tag searches.
/// </summary>
public static class TagManagers
{
    public const string PlayerTag = "Player";
    public const string DefenceFenceTag = "DefenceFence";
}
