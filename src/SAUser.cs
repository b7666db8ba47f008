/// <summary>
/// The signed-in player.
/// </summary>
public static class SAUser
{
    public static string PLAYER_NAME = "PLAYER";

    public static long USER_DB_ID;

    public static int avatar_id;

    public static int flag_id;

    public static int squad_id;

    /// <summary>
    /// Null without a squad.
    /// </summary>
    public static Squad squad;

    public static bool is_employer;

    public static int[] cups = new int[3];

    /// <summary>
    /// When the friends list last changed, in ms.
    /// </summary>
    public static long friends_updated;

    public static int gift_dollars;

    public static int gift_crystals;

    public static int vip_status;

    /// <summary>
    /// The name as rating rows show it: "[SQUAD] NAME" in a squad, after the prefix.
    /// </summary>
    public static string GetFullName(string prefix)
    {
        return prefix + (squad != null ? "[" + squad.name + "] " : string.Empty) + PLAYER_NAME;
    }
}
