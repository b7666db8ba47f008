using System.Collections.Generic;

/// <summary>
/// A squad as the server lists it.
/// </summary>
public class Squad
{
    public int id;

    public string name;

    public int emblem_id;

    public int wins;

    public List<int> members = new List<int>();

    public int max_members;

    public long rankpoints;

    public int cup_2;

    public int cup_4;

    /// <summary>
    /// 1 is open to anyone; any other value is closed.
    /// </summary>
    public int status;

    /// <summary>
    /// The localization key of the status.
    /// </summary>
    public string GetStatusText()
    {
        return status == 1 ? "SQUAD_STATUS_OPEN" : "SQUAD_STATUS_CLOSED";
    }
}
