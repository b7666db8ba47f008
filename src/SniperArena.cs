/// <summary>
/// The application's settings and state shared by every scene.
/// </summary>
public static class SniperArena
{
    public enum InputType
    {
        MOUSE,
        TOUCH_SCREEN,
    }

    public enum SceneNames
    {
        MENU,
        ARENA,
    }

    public static InputType inputType = InputType.TOUCH_SCREEN;

    public static bool APP_DEBUGMODE;

    public static string client_version = "2.1";

    public static SceneNames currentSceneName;
}
