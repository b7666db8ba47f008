/// <summary>
/// The player's balance.
/// </summary>
public static class Money
{
    public static int Cry;

    public static int Dollars;
}
