/// <summary>
/// The player profile last received from the server.
/// </summary>
public static class PlayerProfile
{
    public static int user_id;

    public static bool is_merc_active;

    public static int merc_league;

    public static long rankpoints;

    public static int squad_id;
}
