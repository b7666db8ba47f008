/// <summary>
/// The player's rank points.
/// </summary>
public static class Rankpoints
{
    public static long Value;
}
