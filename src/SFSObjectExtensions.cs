using Sfs2X.Entities.Data;

public static class SFSObjectExtensions
{
    /// <summary>
    /// The long under longKey when present, else the int under intKey.
    /// </summary>
    public static long GetLongOrInt(this ISFSObject o, string longKey, string intKey)
    {
        return o.ContainsKey(longKey) ? o.GetLong(longKey) : o.GetInt(intKey);
    }
}
