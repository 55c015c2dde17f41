// Stand-in for the game's resource server: serves the server list and the announcement (the files in
// www/ beside this program) over HTTP on 127.0.0.1. "{port}" in a file becomes the game port.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace GameServer
{
    public class Http
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string folder;
        private readonly int gamePort;

        public Http(int port, string folder, int gamePort)
        {
            this.folder = folder;
            this.gamePort = gamePort;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public void Start()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Serve()
        {
            try
            {
                while (true)
                {
                    HttpListenerContext context = listener.GetContext();
                    string file = Path.Combine(folder, Path.GetFileName(context.Request.Url.AbsolutePath));
                    byte[] body = new byte[0];
                    if (File.Exists(file))
                        body = Encoding.UTF8.GetBytes(File.ReadAllText(file).Replace("{port}", gamePort.ToString()));
                    else
                        context.Response.StatusCode = 404;
                    try
                    {
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                    // The client went away before the answer: serve the next one.
                    catch (Exception e) when (e is HttpListenerException || e is IOException) { }
                }
            }
            catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException) { }
        }
    }
}
