/// <summary>
/// The Play Games ids the game reports to, as the plugin generates them; placeholders until the
/// game is set up in the Play Console.
/// </summary>
public static class GPGSIds
{
    public const string achievement_the_ultimate_brawler = "ACHIEVEMENT_THE_ULTIMATE_BRAWLER_ID";
    public const string achievement_home_champion = "ACHIEVEMENT_HOME_CHAMPION_ID";
    public const string achievement_crime_buster = "ACHIEVEMENT_CRIME_BUSTER_ID";
    public const string achievement_we_re_all_doomed = "ACHIEVEMENT_WE_RE_ALL_DOOMED_ID";
}
