/// <summary>
/// A country's cups in the cup rating.
/// </summary>
public class CupRating
{
    public int flag_id;

    public int[] cups;

    public long rankpoints;
}
