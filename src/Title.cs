/// <summary>
/// The title steps that rank points earn.
/// </summary>
public static class Title
{
    public static long[] thresholds = { 0, 100, 500, 1000, 2500, 5000, 10000, 25000 };

    /// <summary>
    /// The index of the highest threshold reached.
    /// </summary>
    public static int GetImageIndex(long rankpoints)
    {
        int index = 0;
        while (index + 1 < thresholds.Length && rankpoints >= thresholds[index + 1])
        {
            index++;
        }
        return index;
    }

    public static string GetImageName(long rankpoints)
    {
        return "Title_" + GetImageIndex(rankpoints);
    }
}
