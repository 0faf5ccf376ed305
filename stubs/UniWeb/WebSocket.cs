// Stand-in for UniWeb's HTTP.WebSocket. This workplace reaches no game server, so a connection is never
// made: Connect finishes at once, unconnected, with the reason in exception (and says so on the console, so a
// run shows each try), and no message arrives.
using System;
using System.Collections.Generic;

namespace HTTP
{
    public class WebSocket
    {
        public enum CloseEventCode { }

        public delegate void OnPingHandler();
        public delegate void OnTextMessageHandler(string message);
        public delegate void OnBinaryMessageHandler(byte[] message);

#pragma warning disable CS0067 // no message ever arrives
        public event OnPingHandler OnPingRecv;
        public event OnTextMessageHandler OnTextMessageRecv;
        public event OnBinaryMessageHandler OnBinaryMessageRecv;
#pragma warning restore CS0067

        public bool isDone { get; private set; }
        public bool connected { get; private set; }
        public Exception exception { get; private set; }

        public void Connect(string url, Dictionary<string, string> headers)
        {
            exception = new InvalidOperationException("no connection to " + url + " in the stand-in");
            Console.WriteLine("[WebSocket] " + exception.Message);
            isDone = true;
        }

        public CloseEventCode GetCloseEventCode() { return 0; }

        public void Close(CloseEventCode code, string reason) { connected = false; }

        public void Send(string message) { }
        public void Send(byte[] message) { }
    }
}
