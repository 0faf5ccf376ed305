// Stand-in for the game's server, which is not rebuilt: plain HTTP on loopback. It takes the game's POST to
// /app/ActiveController (the activity ids as JSON in the form field "activityList") and answers in the game's
// MessagePack form: venus_status 1 and resData keyed by activity id, each activity's data read from its reply
// file replies/<activityId>.json (an activity with no file gets an empty map). It computes no game rules and
// keeps no game state; a test may answer with its own replies in place of the files. A file
// replies/<activityId>.reply.json holds fields of the whole reply (venus_status, errorList, maintenance, update)
// sent when that activity is asked. NEPTUNE_REPLIES names a folder whose files are read in place of the
// shipped ones of the same name (another answer for a run: a new user, a maintenance). While it runs,
// NEPTUNE_SERVER points the game's server hosts at it (see stubs/UnityEngine/WWW.cs).
// A file replies/<activityId>.<param>-<value>.json answers, in place of <activityId>.json, a request or socket message
// whose params hold that value (another guild's team info, asked by its teamId; an ability's attack, by its abilityId).
// The game's socket (a WebSocket upgrade on the same port) is answered the same way: each message (the activity's
// alias, me and params, as MessagePack or JSON as the URL's transmethod says) gets that activity's reply file
// replies/<alias>.json in the same form, with activityId and status 1 added unless the file sets them (no file: an
// empty answer). A chat post (WS0101) is relayed back to its sender, as the game's socket server does: its file's
// message with the post's comment and messageType.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Server
{
    public sealed class LoopbackServer : IDisposable
    {
        static readonly string replies = Path.Combine(AppContext.BaseDirectory, "replies");
        readonly HttpListener listener = new HttpListener();
        /// <summary>The decoded form fields of each request, in order (the activity list is "activityList"); lock it to read it while calls come in.</summary>
        public readonly List<Dictionary<string, string>> Forms = new List<Dictionary<string, string>>();
        /// <summary>The path of each request, as Forms.</summary>
        public readonly List<string> Paths = new List<string>();
        /// <summary>The reply to a request's form, sent as MessagePack.</summary>
        public Func<Dictionary<string, string>, object> Answer;
        public int Status = 200;
        readonly List<WebSocket> sockets = new List<WebSocket>();

        /// <summary>Listens on the port given, else on a free one, and answers with answer, else from the reply files.</summary>
        public LoopbackServer(Func<Dictionary<string, string>, object> answer = null, int port = 0)
        {
            Answer = answer ?? FromReplyFiles;
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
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
                if (c.Request.IsWebSocketRequest)
                {
                    var _ = Socket(c);
                    continue;
                }
                if (c.Request.HttpMethod == "GET")
                {
                    // The asset server's files (a manifest, its bundles): the reply folder's file at the path, else 404.
                    var asset = ReplyFile(c.Request.Url.AbsolutePath.TrimStart('/'));
                    Console.WriteLine("[Server] GET " + c.Request.Url.AbsolutePath + (asset != null ? " (file)" : " (none)"));
                    c.Response.StatusCode = asset != null ? 200 : 404;
                    var data = asset != null ? File.ReadAllBytes(asset) : new byte[0];
                    c.Response.OutputStream.Write(data, 0, data.Length);
                    c.Response.Close();
                    continue;
                }
                var body = new StreamReader(c.Request.InputStream).ReadToEnd();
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

        /// <summary>Answers each message of the socket until it closes, in the form that the URL's transmethod asks.</summary>
        async Task Socket(HttpListenerContext c)
        {
            var msgpack = c.Request.QueryString["transmethod"] == "msgpack";
            var socket = (await c.AcceptWebSocketAsync(null)).WebSocket;
            lock (sockets) sockets.Add(socket);
            var buffer = new byte[8192];
            var message = new MemoryStream();
            while (true)
            {
                WebSocketReceiveResult r;
                try { r = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None); } catch { break; }
                if (r.MessageType == WebSocketMessageType.Close)
                {
                    try { await socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None); } catch { }
                    break;
                }
                message.Write(buffer, 0, r.Count);
                if (!r.EndOfMessage) continue;
                var data = message.ToArray();
                message.SetLength(0);
                var sent = r.MessageType == WebSocketMessageType.Binary ? new MiniMessagePack.MiniMessagePacker().Unpack(data) : MiniJSON.Json.Deserialize(Encoding.UTF8.GetString(data));
                var answer = SocketAnswer((((Dictionary<string, object>)sent)["content"]) as Dictionary<string, object>);
                var reply = msgpack ? new MsgPack.BoxingPacker().Pack(answer) : Encoding.UTF8.GetBytes(MiniJSON.Json.Serialize(answer));
                try { await socket.SendAsync(new ArraySegment<byte>(reply), msgpack ? WebSocketMessageType.Binary : WebSocketMessageType.Text, true, CancellationToken.None); } catch { break; }
            }
            lock (sockets) sockets.Remove(socket);
        }

        /// <summary>The answer to a socket message (its activityId, me and params): the activity's reply file, with a chat
        /// post's comment and messageType; prints the activity and its params.</summary>
        static Dictionary<string, object> SocketAnswer(Dictionary<string, object> content)
        {
            var activityId = Convert.ToString(content["activityId"]);
            var parameters = content.ContainsKey("params") ? content["params"] as Dictionary<string, object> : null;
            Console.WriteLine("[Server] socket " + activityId + " " + MiniJSON.Json.Serialize(parameters ?? new Dictionary<string, object>()));
            var file = ParamFile(activityId, parameters) ?? ReplyFile(activityId + ".json");
            var answer = file != null ? (Dictionary<string, object>)MiniJSON.Json.Deserialize(File.ReadAllText(file)) : new Dictionary<string, object>();
            if (activityId == "WS0101" && parameters != null)
                foreach (var key in new[] { "comment", "messageType" })
                    if (parameters.ContainsKey(key)) answer[key] = parameters[key];
            if (!answer.ContainsKey("activityId")) answer["activityId"] = activityId;
            if (!answer.ContainsKey("status")) answer["status"] = 1;
            return answer;
        }

        /// <summary>Success, with each listed activity's reply file as its data; prints the activities and which had a file.</summary>
        static object FromReplyFiles(Dictionary<string, string> form)
        {
            string list;
            form.TryGetValue("activityList", out list);
            var activities = MiniJSON.Json.Deserialize(list) as Dictionary<string, object> ?? new Dictionary<string, object>();
            var resData = new Dictionary<string, object>();
            var reply = new Dictionary<string, object> { { "venus_status", 1 }, { "resData", resData } };
            var printed = new List<string>();
            foreach (var activityId in activities.Keys)
            {
                var file = ParamFile(activityId, activities[activityId] as Dictionary<string, object>) ?? ReplyFile(activityId + ".json");
                resData[activityId] = file != null ? MiniJSON.Json.Deserialize(File.ReadAllText(file)) : new Dictionary<string, object>();
                printed.Add(activityId + (file == null ? " (empty)" : file.StartsWith(replies) ? " (reply file)" : " (NEPTUNE_REPLIES file)"));
                var whole = ReplyFile(activityId + ".reply.json");
                if (whole == null) continue;
                var fields = (Dictionary<string, object>)MiniJSON.Json.Deserialize(File.ReadAllText(whole));
                foreach (var field in fields) reply[field.Key] = field.Value;
                printed.Add(activityId + " (whole reply: " + string.Join(", ", fields.Keys) + ")");
            }
            Console.WriteLine("[Server] " + string.Join(", ", printed));
            return reply;
        }

        /// <summary>The reply file for one of the activity's params, <activityId>.<param>-<value>.json (another guild's
        /// team info, asked by its teamId), if there is one.</summary>
        static string ParamFile(string activityId, Dictionary<string, object> parameters)
        {
            if (parameters == null) return null;
            foreach (var param in parameters)
            {
                var file = ReplyFile(activityId + "." + param.Key + "-" + param.Value + ".json");
                if (file != null) return file;
            }
            return null;
        }

        /// <summary>The reply file of that name: the one in NEPTUNE_REPLIES if it holds it, else the shipped one; null if neither.</summary>
        static string ReplyFile(string name)
        {
            var other = Environment.GetEnvironmentVariable("NEPTUNE_REPLIES");
            if (!string.IsNullOrEmpty(other) && File.Exists(Path.Combine(other, name))) return Path.GetFullPath(Path.Combine(other, name));
            var file = Path.Combine(replies, name);
            return File.Exists(file) ? file : null;
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("NEPTUNE_SERVER", null);
            lock (sockets) foreach (var socket in sockets) socket.Abort();
            listener.Stop();
        }
    }
}
