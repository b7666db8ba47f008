// Stand-in for the native platform plugin (outside code, not available here).
public static class NativePlugin
{
    public static string GetPlatformName()
    {
        return "ANDROID";
    }
}
