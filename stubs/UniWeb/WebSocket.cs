// Stand-in for UniWeb's HTTP.WebSocket: a client over .NET's own System.Net.WebSockets.ClientWebSocket. The game's
// server hosts (the *.example hosts of ConstantAddrDll) go to NEPTUNE_SERVER's host and port, as the WWW stand-in
// sends them (ws for http); a fixed IP address is not called. Connect runs in the background: isDone turns true when
// it ends, connected, or not with the reason in exception. Each message received is raised as its event (text or
// binary) on the frame loop's thread, between frames, and so is a close from the server (GetCloseEventCode). .NET
// answers pings itself and does not tell of them, and the frame loop's clock runs ahead of real time, so a server's
// ping on its own clock would come too seldom: .NET's keep-alive pings, which the server answers (else the socket
// aborts), stand for the server's, and OnPingRecv is raised each frame while the socket is open.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine.StandIn;

namespace HTTP
{
    public class WebSocket
    {
        public enum CloseEventCode { }

        public delegate void OnPingHandler();
        public delegate void OnTextMessageHandler(string message);
        public delegate void OnBinaryMessageHandler(byte[] message);

        public event OnPingHandler OnPingRecv;
        public event OnTextMessageHandler OnTextMessageRecv;
        public event OnBinaryMessageHandler OnBinaryMessageRecv;

        readonly ClientWebSocket socket = new ClientWebSocket();
        Action<Action> post;
        Task sending = Task.CompletedTask;
        volatile bool done, open;
        CloseEventCode closeCode;

        public bool isDone { get { return done; } }
        public bool connected { get { return open; } }
        public Exception exception { get; private set; }

        public void Connect(string url, Dictionary<string, string> headers)
        {
            post = Engine.Poster();
            Uri uri;
            IPAddress ip;
            var server = Environment.GetEnvironmentVariable("NEPTUNE_SERVER");
            if (!string.IsNullOrEmpty(server) && Uri.TryCreate(url, UriKind.Absolute, out uri) && uri.Host.EndsWith(".example")) url = "ws" + server.TrimEnd('/').Substring(4) + uri.PathAndQuery;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || IPAddress.TryParse(uri.Host.Trim('[', ']'), out ip) && !IPAddress.IsLoopback(ip))
            {
                // Not a URL, or a fixed IP address that the scripts name: the player calls host names only.
                exception = new WebSocketException("Cannot connect to destination host");
                Console.WriteLine("[WebSocket] no connection to " + url + ": " + exception.Message);
                done = true;
                return;
            }
            foreach (var h in headers ?? new Dictionary<string, string>()) socket.Options.SetRequestHeader(h.Key, h.Value);
            socket.Options.KeepAliveInterval = socket.Options.KeepAliveTimeout = TimeSpan.FromSeconds(5);
            Engine.Awaiting(this, true);
            Task.Run(async () =>
            {
                try { await socket.ConnectAsync(uri, CancellationToken.None); }
                catch (Exception e) { exception = e; }
                Console.WriteLine("[WebSocket] " + (exception == null ? "connected to " + uri : "no connection to " + uri + ": " + exception.Message));
                open = exception == null;
                done = true;
                Engine.Awaiting(this, false);
                if (!open) return;
                post(Ping);
                await Receive();
            });
        }

        /// <summary>Each frame while the socket is open (the server answers the keep-alive pings): the game hears a ping.</summary>
        void Ping()
        {
            if (!open) return;
            if (socket.State == WebSocketState.Open) OnPingRecv?.Invoke();
            post(Ping);
        }

        async Task Receive()
        {
            var buffer = new byte[8192];
            var message = new MemoryStream();
            CloseEventCode code;
            while (true)
            {
                WebSocketReceiveResult r;
                try { r = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None); }
                catch (Exception) { code = (CloseEventCode)1006; break; } // broken: closed with no close frame
                if (r.MessageType == WebSocketMessageType.Close) { code = (CloseEventCode)(r.CloseStatus ?? WebSocketCloseStatus.Empty); break; }
                message.Write(buffer, 0, r.Count);
                if (!r.EndOfMessage) continue;
                var data = message.ToArray();
                message.SetLength(0);
                Engine.Awaiting(this, false);
                if (r.MessageType == WebSocketMessageType.Text) post(() => OnTextMessageRecv?.Invoke(Encoding.UTF8.GetString(data)));
                else post(() => OnBinaryMessageRecv?.Invoke(data));
            }
            Engine.Awaiting(this, false);
            post(() => { open = false; closeCode = code; });
        }

        /// <summary>0 while open; the close's status once the server closed the socket or it broke.</summary>
        public CloseEventCode GetCloseEventCode() { return closeCode; }

        /// <summary>Sends a close (a normal closure: the game's own code is not one that a close frame can carry).</summary>
        public void Close(CloseEventCode code, string reason)
        {
            if (!open) return;
            open = false;
            Engine.Awaiting(this, false);
            Then(() => socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, reason, CancellationToken.None));
        }

        public void Send(string message) { Send(Encoding.UTF8.GetBytes(message), WebSocketMessageType.Text); }
        public void Send(byte[] message) { Send(message, WebSocketMessageType.Binary); }

        /// <summary>A message goes out after those sent before it; the frame loop keeps to real time until something comes back.</summary>
        void Send(byte[] message, WebSocketMessageType type)
        {
            if (!open) return;
            Engine.Awaiting(this, true);
            Then(() => socket.SendAsync(new ArraySegment<byte>(message), type, true, CancellationToken.None));
        }

        void Then(Func<Task> next)
        {
            lock (socket) sending = sending.ContinueWith(t => next()).Unwrap();
        }
    }
}
