// Stand-in for the game's server: accepts the client on 127.0.0.1 and speaks the framing that the
// client's Network uses: int length of what follows, short proto id, the message bytes (ByteArray).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using LanveTo;

namespace GameServer
{
    public class Session
    {
        private readonly NetworkStream stream;
        public Role role;
        public string account;

        public Session(NetworkStream stream)
        {
            this.stream = stream;
        }

        /// <summary>Refuses a request with code: the client shows the text "err" + code.</summary>
        public void Error(int code)
        {
            Send(new W2C_SERVER_ERROR { etype = 2, errcode = code });
        }

        public void Send(IMsgReader msg)
        {
            ByteArray body = new ByteArray();
            Codec.Write(body, msg);
            Send(msg.GetProtoID(), body);
        }

        public void Send(short id, ByteArray body)
        {
            ByteArray frame = new ByteArray();
            frame.WriteInt(body.Length + 2);
            frame.WriteShort(id);
            frame.WriteBytes(body.ToArray(), 0, body.Length);
            try
            {
                lock (stream)
                    stream.Write(frame.ToArray(), 0, frame.Length);
            }
            // A dropped connection: its own reader ends the session.
            catch (Exception e) when (e is IOException || e is ObjectDisposedException) { }
        }
    }

    public class Server
    {
        public delegate void Handler(Session session, ByteArray bytes);

        private readonly Dictionary<short, Handler> handlers = new Dictionary<short, Handler>();
        private readonly TcpListener listener;
        public readonly World world;

        public Server(int port, World world)
        {
            this.world = world;
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        public void On(short id, Handler handler)
        {
            handlers[id] = handler;
        }

        /// <summary>The handler registered for id, or null: an area that answers part of a request hands it the rest.</summary>
        public Handler Registered(short id)
        {
            Handler handler;
            handlers.TryGetValue(id, out handler);
            return handler;
        }

        public void Start()
        {
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        private readonly List<TcpClient> clients = new List<TcpClient>();

        /// <summary>Stops listening and drops every connection, as a server going down.</summary>
        public void Stop()
        {
            listener.Stop();
            lock (clients)
                foreach (TcpClient c in clients)
                    c.Close();
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    lock (clients)
                        clients.Add(client);
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException || e is InvalidOperationException) { }
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] data = new byte[count];
            stream.ReadExactly(data, 0, count);
            return data;
        }

        private void Serve(TcpClient client)
        {
            NetworkStream stream = client.GetStream();
            Session session = new Session(stream);
            try
            {
                while (true)
                {
                    int length = new ByteArray(ReadExactly(stream, 4)).ReadInt();
                    ByteArray packet = new ByteArray(ReadExactly(stream, length));
                    short id = packet.ReadShort();
                    Handler handler;
                    if (handlers.TryGetValue(id, out handler))
                    {
                        try
                        {
                            lock (world)
                            {
                                if (session.role != null)
                                    world.Today(session.role);
                                handler(session, packet);
                            }
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine("server: request " + id + " failed: " + e.Message);
                        }
                    }
                    else
                        Console.WriteLine("server: no handler for request " + id);
                }
            }
            // The connection ended: closed by the client, or dropped when the server stops.
            catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is SocketException) { }
            finally
            {
                lock (world)
                    world.Leave(session);
                client.Close();
            }
        }
    }
}
