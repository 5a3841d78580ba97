/// <summary>
/// Holds compile-time string constants for four leaderboard IDs and five achievement IDs, one per
/// map or rank name. Because they are const, callers compile the values in directly, so changing
/// one means rebuilding every caller that uses it.
/// </summary>
public static class GPGSIds
{
    public const string leaderboard_industrial_town_in_the_mountains = "YOUR_LEADERBOARD_ID_INDUSTRIAL_TOWN";
    public const string achievement_elite = "YOUR_ACHIEVEMENT_ID_ELITE";
    public const string achievement_primary = "YOUR_ACHIEVEMENT_ID_PRIMARY";
    public const string achievement_advanced = "YOUR_ACHIEVEMENT_ID_ADVANCED";
    public const string leaderboard_snow_season_seaport = "YOUR_LEADERBOARD_ID_SNOW_SEASON_SEAPORT";
    public const string leaderboard_petroleum_harbor = "YOUR_LEADERBOARD_ID_PETROLEUM_HARBOR";
    public const string achievement_senior = "YOUR_ACHIEVEMENT_ID_SENIOR";
    public const string achievement_assassin = "YOUR_ACHIEVEMENT_ID_ASSASSIN";
    public const string leaderboard_snow_mountain_village = "YOUR_LEADERBOARD_ID_SNOW_MOUNTAIN_VILLAGE";

}
