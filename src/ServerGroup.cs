using System;

/// <summary>
/// One group of game servers in the downloaded server list (see ServerListManager), e.g.
/// {"groupName":"S1-10","servers":[{"id":1,"name":"S1","ip":"127.0.0.1","port":7001,"state":0}]}.
/// </summary>
[Serializable]
public class ServerGroup
{
    [Serializable]
    public class Server
    {
        public int id;
        public string name;
        public string ip;
        public int port;
        /// <summary>The server's state as the list gives it (e.g. new, busy, maintenance).</summary>
        public int state;
    }

    public string groupName;
    public Server[] servers;
}
