using System;
using System.Collections.Concurrent;
using System.Net.Sockets;
using System.Threading;
using LanveTo;
using UnityEngine;

/// <summary>
/// The TCP connection to the game server. Every packet, both ways, is an int length of what
/// follows, a short proto id, then the message bytes, all through ByteArray (big-endian). A reader
/// thread queues the received packets; LogicNode's frame loop calls Update, which hands them to
/// MessageDispatcher on the main thread. A connection lost without DisConnect is reported once.
/// </summary>
public class Network : Singleton<Network>
{
    /// <summary>The socket, the reader thread and the queue of received packets not yet handled.</summary>
    public class Connector
    {
        private enum State { Idle, Connecting, Connected, Failed, Lost }

        private struct Packet
        {
            public short id;
            public ByteArray body;
        }

        private readonly ConcurrentQueue<Packet> received = new ConcurrentQueue<Packet>();
        private readonly object sendLock = new object();
        private volatile TcpClient client;
        private volatile State state = State.Idle;

        public bool IsConnected { get { return state == State.Connected; } }
        public bool IsConnecting { get { return state == State.Connecting; } }
        public bool IsLost { get { return state == State.Lost; } }

        public void Connect(string host, int port)
        {
            Close();
            TcpClient c = new TcpClient();
            client = c;
            state = State.Connecting;
            Thread thread = new Thread(() => Run(c, host, port));
            thread.IsBackground = true;
            thread.Start();
        }

        private void Run(TcpClient c, string host, int port)
        {
            try
            {
                c.Connect(host, port);
                c.NoDelay = true;
            }
            catch (Exception e)
            {
                Debug.LogWarning("Network: cannot connect to " + host + ":" + port + ": " + e.Message);
                if (client == c)
                    state = State.Failed;
                return;
            }
            if (client != c)
            {
                c.Close();
                return;
            }
            state = State.Connected;
            try
            {
                NetworkStream stream = c.GetStream();
                byte[] head = new byte[4];
                while (true)
                {
                    ReadFully(stream, head, 4);
                    int length = new ByteArray(head).ReadInt();
                    if (length < 2)
                        throw new Exception("bad packet length " + length);
                    byte[] data = new byte[length];
                    ReadFully(stream, data, length);
                    Packet packet;
                    packet.id = new ByteArray(data, 0, 2).ReadShort();
                    packet.body = new ByteArray(data, 2, length - 2);
                    received.Enqueue(packet);
                }
            }
            catch (Exception e)
            {
                if (client == c)
                {
                    Debug.LogWarning("Network: connection lost: " + e.Message);
                    state = State.Lost;
                }
            }
        }

        private static void ReadFully(NetworkStream stream, byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0)
                    throw new Exception("closed by the server");
                read += n;
            }
        }

        public void Send(byte[] packet)
        {
            TcpClient c = client;
            if (c == null || state != State.Connected)
            {
                Debug.LogWarning("Network: not connected, packet dropped");
                return;
            }
            try
            {
                lock (sendLock)
                    c.GetStream().Write(packet, 0, packet.Length);
            }
            catch (Exception e)
            {
                if (client == c)
                {
                    Debug.LogWarning("Network: send failed: " + e.Message);
                    state = State.Lost;
                }
            }
        }

        public bool TryTake(out short id, out ByteArray body)
        {
            Packet packet;
            if (received.TryDequeue(out packet))
            {
                id = packet.id;
                body = packet.body;
                return true;
            }
            id = 0;
            body = null;
            return false;
        }

        /// <summary>Drops the received packets not handled yet.</summary>
        public void ClearDelayMessageCache()
        {
            Packet packet;
            while (received.TryDequeue(out packet)) { }
        }

        public void Close()
        {
            TcpClient c = client;
            client = null;
            state = State.Idle;
            if (c != null)
                c.Close();
        }
    }

    public class MsgSender
    {
        private readonly Connector connector;

        public MsgSender(Connector connector)
        {
            this.connector = connector;
        }

        public void Send<T>(T msg) where T : IMsgWriter
        {
            ByteArray body = new ByteArray();
            msg.Write(body);
            ByteArray packet = new ByteArray(body.Length + 6);
            packet.WriteInt(body.Length + 2);
            packet.WriteShort(msg.GetProtoID());
            packet.WriteBytes(body.ToArray(), 0, body.Length);
            connector.Send(packet.ToArray());
        }
    }

    public class MsgReciever
    {
        private readonly Connector connector;

        public MsgReciever(Connector connector)
        {
            this.connector = connector;
        }

        public T RecvMsg<T>(ByteArray bytes) where T : IMsgReader, new()
        {
            T msg = new T();
            msg.Read(bytes);
            return msg;
        }

        /// <summary>Hands every packet received so far to MessageDispatcher.</summary>
        public void FlushDelayedMessage()
        {
            short id;
            ByteArray body;
            while (connector.TryTake(out id, out body))
                Singleton<MessageDispatcher>.Instance.Dispatch(id, body);
        }
    }

    private readonly Connector connector;
    private readonly MsgSender sender;
    private readonly MsgReciever reciever;
    private Action<bool> onConnected;
    private bool lostReported;

    public Network()
    {
        connector = new Connector();
        sender = new MsgSender(connector);
        reciever = new MsgReciever(connector);
    }

    public Connector GetConnector() { return connector; }

    public MsgSender GetMsgSender() { return sender; }

    public MsgReciever GetMsgReciever() { return reciever; }

    /// <summary>Connects in the background; onConnected(true/false) runs in a later Update.</summary>
    public void Connect(string host, int port, Action<bool> onConnected)
    {
        this.onConnected = onConnected;
        lostReported = false;
        connector.Connect(host, port);
    }

    public void DisConnect()
    {
        onConnected = null;
        connector.Close();
        connector.ClearDelayMessageCache();
    }

    /// <summary>Runs on the main thread every frame.</summary>
    public void Update()
    {
        if (onConnected != null && !connector.IsConnecting)
        {
            Action<bool> done = onConnected;
            onConnected = null;
            // Lost can only follow a connection made; the loss is reported below.
            done(connector.IsConnected || connector.IsLost);
        }
        reciever.FlushDelayedMessage();
        if (connector.IsLost && !lostReported)
        {
            lostReported = true;
            OnConnectionLost();
        }
    }

    /// <summary>
    /// The player is told, instead of the wait for a reply that will not come (the connect window),
    /// and closing the box goes back to the login window (GameLogic.AutoLogon); the guide resumes
    /// from its saved step after the next login.
    /// </summary>
    private void OnConnectionLost()
    {
        Singleton<GuideManager>.Instance._isBreakConnect = true;
        Singleton<UIManager>.Instance.HideConnectWindow();
        Singleton<MsgBoxMgr>.Instance.ShowHintBox("Error", LanguageRead.TextById("error1002"), delegate(bool ok)
        {
            Singleton<GameLogic>.Instance.AutoLogon();
        });
    }
}
