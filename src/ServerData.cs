/// <summary>
/// Game rules and tables as the server sets them.
/// </summary>
public static class ServerData
{
    public enum ServerDataResults
    {
        RESULT_SUCCESS = 0,
    }

    public class MercLeague
    {
        public int points;

        public int cost;

        /// <summary>
        /// Hours a contract of this league needs before the weekly recalculation.
        /// </summary>
        public int min_time;
    }

    public class FlagInfo
    {
        /// <summary>
        /// Sprite name and localization key.
        /// </summary>
        public string name;
    }

    public static MercLeague[] merc_leagues =
    {
        new MercLeague { points = 1000, cost = 100, min_time = 24 },
        new MercLeague { points = 2000, cost = 200, min_time = 48 },
        new MercLeague { points = 4000, cost = 400, min_time = 72 },
        new MercLeague { points = 8000, cost = 800, min_time = 96 },
    };

    public static FlagInfo[] flagInfo =
    {
        new FlagInfo { name = "FLAG_NONE" },
        new FlagInfo { name = "FLAG_USA" },
        new FlagInfo { name = "FLAG_GERMANY" },
        new FlagInfo { name = "FLAG_FRANCE" },
        new FlagInfo { name = "FLAG_BRAZIL" },
    };

    public static int MAX_CONTRACTS_PER_EMPLOYER = 3;

    /// <summary>
    /// The weekly recalculation comes this many days after a Thursday (the Unix epoch's weekday),
    /// at RESTART_TIME_UTC o'clock UTC; 4 is Monday.
    /// </summary>
    public static int RATING_RECALC_DAY = 4;

    public static int RESTART_TIME_UTC = 0;

    /// <summary>
    /// Commissions in percent.
    /// </summary>
    public static int MERC_SQUAD_CUP = 10;

    public static int MERC_RANK_DIFF = 5;

    public static int MERC_AUTO_PROLONG = 5;

    public static int CUP_1_COUNT = 10;

    public static int CUP_1_ELITE_COUNT = 3;

    public static int CUP_2_COUNT = 5;

    public static int CUP_2_ELITE_COUNT = 2;

    public static int CUP_3_COUNT = 10;

    public static int CUP_3_ELITE_COUNT = 3;

    public static int CUP_4_COUNT = 1;

    public static bool is_mercenary;

    public static bool has_active_contract;

    public static bool IsMercenary()
    {
        return is_mercenary;
    }

    public static bool HasActiveContract()
    {
        return has_active_contract;
    }
}
