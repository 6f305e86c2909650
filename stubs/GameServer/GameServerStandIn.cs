// Stand-in for the game's own web server (board.example: comments and error reports): a loopback HttpListener
// that keeps every POST it gets, prints it on the console (path and fields) and answers each with a plain
// success reply.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace GameServer
{
    public class ReceivedRequest
    {
        public string Path;
        public Dictionary<string, string> Fields;
    }

    public class GameServerStandIn
    {
        readonly List<ReceivedRequest> _received = new List<ReceivedRequest>();
        HttpListener _listener;

        // Starts on 127.0.0.1 at a free port; returns the base URL (no trailing slash), the value for GAME_SERVER_URL.
        public string Start()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string url = "http://127.0.0.1:" + port;
            _listener = new HttpListener();
            _listener.Prefixes.Add(url + "/");
            _listener.Start();
            _listener.BeginGetContext(OnContext, null);
            return url;
        }

        public void Stop()
        {
            if (_listener != null) _listener.Close();
            _listener = null;
        }

        // A copy of what arrived so far, in order.
        public List<ReceivedRequest> Received
        {
            get { lock (_received) return new List<ReceivedRequest>(_received); }
        }

        void OnContext(IAsyncResult ar)
        {
            HttpListener listener = _listener;
            try
            {
                HttpListenerContext ctx = listener.EndGetContext(ar);
                listener.BeginGetContext(OnContext, null);
                Answer(ctx);
            }
            catch (Exception) { } // stopped, or the client went away
        }

        void Answer(HttpListenerContext ctx)
        {
            string body;
            using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
            var fields = new Dictionary<string, string>();
            foreach (string pair in body.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                string key = eq < 0 ? pair : pair.Substring(0, eq);
                string value = eq < 0 ? "" : pair.Substring(eq + 1);
                fields[Uri.UnescapeDataString(key.Replace('+', ' '))] = Uri.UnescapeDataString(value.Replace('+', ' '));
            }
            lock (_received) _received.Add(new ReceivedRequest { Path = ctx.Request.Url.AbsolutePath, Fields = fields });
            var shown = new List<string>();
            foreach (var f in fields) shown.Add(f.Key + "=\"" + f.Value + "\"");
            Console.WriteLine("server: " + ctx.Request.HttpMethod + " " + ctx.Request.Url.AbsolutePath + " " + string.Join(" ", shown));

            byte[] reply = Encoding.UTF8.GetBytes("ok");
            ctx.Response.StatusCode = 200;
            ctx.Response.ContentType = "text/plain";
            ctx.Response.ContentLength64 = reply.Length;
            ctx.Response.OutputStream.Write(reply, 0, reply.Length);
            ctx.Response.Close();
        }
    }
}
