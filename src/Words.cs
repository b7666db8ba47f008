/// <summary>
/// Plural forms.
/// </summary>
public static class Words
{
    /// <summary>
    /// forms[0] for 1, 21, 31...; forms[1] for 2-4, 22-24...; forms[2] for the rest, 11-14 too.
    /// </summary>
    public static string GetNumEnding(int n, string[] forms)
    {
        n = n % 100;
        if (n >= 11 && n <= 19)
        {
            return forms[2];
        }
        n = n % 10;
        if (n == 1)
        {
            return forms[0];
        }
        return n >= 2 && n <= 4 ? forms[1] : forms[2];
    }
}
