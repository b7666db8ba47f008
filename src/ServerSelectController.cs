using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lists the servers one row each; a click on a row passes that server to OnSelect.
/// </summary>
public class ServerSelectController : MonoBehaviour
{
    public Dictionary<int, ServerConnectionData> servers;

    /// <summary>
    /// A row: a button with a text mesh for the server's name.
    /// </summary>
    public tk2dUIItem rowPrefab;

    public float rowStep = 80f;

    public event Action<ServerConnectionData> OnSelect;

    private void Start()
    {
        int i = 0;
        foreach (ServerConnectionData server in servers.Values)
        {
            tk2dUIItem row = Instantiate(rowPrefab, transform);
            row.name = server.name;
            row.transform.localPosition = new Vector3(0f, -rowStep * i++, 0f);
            row.GetComponentInChildren<tk2dTextMesh>().text = server.name;
            row.OnClick += () =>
            {
                if (OnSelect != null)
                {
                    OnSelect(server);
                }
            };
        }
    }
}
