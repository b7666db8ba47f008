/// <summary>
/// The squad screen; squadID is the squad it shows.
/// </summary>
public class MenuSquad : MenuElements
{
    public static int squadID;
}
