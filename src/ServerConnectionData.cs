/// <summary>
/// One server the client can connect to.
/// </summary>
public class ServerConnectionData
{
    public string name;

    public string host;

    public int port;
}
