using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace Neptune.Tests
{
    /// <summary>A loopback server of the test's own: NEPTUNE_SERVER points the game's server URLs at it until it is disposed.</summary>
    sealed class LoopbackServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        /// <summary>The decoded form fields of each request, in order (the activity list is "activityList"); lock it to read it while calls come in.</summary>
        public readonly List<Dictionary<string, string>> Forms = new List<Dictionary<string, string>>();
        /// <summary>The path of each request, as Forms.</summary>
        public readonly List<string> Paths = new List<string>();
        /// <summary>The reply to a request's form, sent as MessagePack.</summary>
        public Func<Dictionary<string, string>, object> Answer;
        public int Status = 200;

        public LoopbackServer(Func<Dictionary<string, string>, object> answer)
        {
            Answer = answer;
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Environment.SetEnvironmentVariable("NEPTUNE_SERVER", "http://127.0.0.1:" + port + "/");
            Task.Run(Loop);
        }

        async Task Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext c;
                try { c = await listener.GetContextAsync(); } catch { return; }
                var body = new System.IO.StreamReader(c.Request.InputStream).ReadToEnd();
                var form = new Dictionary<string, string>();
                foreach (var pair in body.Split('&'))
                {
                    var kv = pair.Split('=');
                    if (kv.Length == 2) form[WebUtility.UrlDecode(kv[0])] = WebUtility.UrlDecode(kv[1]);
                }
                lock (Forms) { Forms.Add(form); Paths.Add(c.Request.Url.AbsolutePath); }
                c.Response.StatusCode = Status;
                var reply = new MsgPack.BoxingPacker().Pack(Answer(form));
                c.Response.OutputStream.Write(reply, 0, reply.Length);
                c.Response.Close();
            }
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("NEPTUNE_SERVER", null);
            listener.Stop();
        }
    }
}
