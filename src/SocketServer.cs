using System.Collections.Generic;
using System.Linq;
using Sfs2X;
using Sfs2X.Entities.Data;
using UnityEngine;

/// <summary>
/// Owns the network client: connects at start to a server from Resources/Servers.txt (the player
/// picks one when several are listed), hands each frame's replies to SocketServerLink.
/// </summary>
public class SocketServer : MonoBehaviour
{
    public static SocketServer Instance;

    private SmartFox client = new SmartFox();

    private DialogBasic serverSelect;

    private void Awake()
    {
        Instance = this;
        client.OnExtensionResponse += SocketServerLink.Instance.OnExtensionResponse;
    }

    /// <summary>
    /// Servers.txt holds one server a line: id, name, host, port, separated by tabs.
    /// </summary>
    private void Start()
    {
        var servers = new Dictionary<int, ServerConnectionData>();
        foreach (string line in Resources.Load<TextAsset>("Servers").text.Split('\n'))
        {
            string[] fields = line.Trim().Split('\t');
            if (fields.Length == 4)
            {
                servers[int.Parse(fields[0])] = new ServerConnectionData { name = fields[1], host = fields[2], port = int.Parse(fields[3]) };
            }
        }
        if (servers.Count > 1)
        {
            serverSelect = ServerSelectDailog.Instantiate(servers, Connect);
        }
        else
        {
            Connect(servers.Values.First());
        }
    }

    private void Connect(ServerConnectionData server)
    {
        if (serverSelect != null)
        {
            serverSelect.Hide();
        }
        client.Connect(server.host, server.port);
    }

    private void Update()
    {
        client.ProcessEvents();
    }

    public void Send(string cmd, ISFSObject data)
    {
        client.Send(cmd, data);
    }

    public void ChangeSensitivity(float value)
    {
        var data = new SFSObject();
        data.PutFloat("value", value);
        Send("sensitivity.set", data);
    }
}
