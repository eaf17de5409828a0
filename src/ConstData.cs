/// <summary>
/// Keys and sizes of the saved data.
/// </summary>
public static class ConstData
{
    /// <summary>
    /// The PlayerPrefs key of the arena data (UserArenaData as JSON).
    /// </summary>
    public const string ARENADATA = "ArenaData";

    /// <summary>
    /// One saved entry for each arena, eNormal to eDark.
    /// </summary>
    public const int MAXARENANUMBER = (int)EArenaType.eALL;
}
