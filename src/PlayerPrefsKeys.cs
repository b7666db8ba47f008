/// <summary>
/// Keys of the values stored on the device.
/// </summary>
public static class PlayerPrefsKeys
{
    public const string AGREEMENT = "AGREEMENT";

    public const string LAST_VERSION = "LAST_VERSION";
}
