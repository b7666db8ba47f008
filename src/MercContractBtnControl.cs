using System.Collections.Generic;

/// <summary>
/// The contracts this client knows of, shared by the contract rows and the hire dialog.
/// </summary>
public static class MercContractBtnControl
{
    public static List<int> my_active_mercs = new List<int>();

    public static List<int> prolonged_contracts = new List<int>();
}
