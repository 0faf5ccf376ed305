// Stand-in for UnityEngine.WWW and WWWForm: real HTTP through HttpClient (to host names; a fixed IP address
// is not called). The request runs in the background; isDone turns true when it has finished, and a
// coroutine that yields a WWW waits until then.
// Setting: NEPTUNE_SERVER (e.g. http://127.0.0.1:8080/) takes the place of the scheme and host of the game's
// server URLs (the *.example hosts of ConstantAddrDll), so that a local server of one's own answers them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IEnumerator, IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        static int loading;

        /// <summary>True while a request is under way: the frame loop then keeps to real time, as a device does.</summary>
        internal static bool AnyLoading { get { return loading > 0; } }

        volatile bool finished;
        byte[] body;
        string failure;

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            Uri uri;
            System.Net.IPAddress ip;
            var server = Environment.GetEnvironmentVariable("NEPTUNE_SERVER");
            if (!string.IsNullOrEmpty(server) && Uri.TryCreate(url, UriKind.Absolute, out uri) && uri.Host.EndsWith(".example")) url = server.TrimEnd('/') + uri.PathAndQuery;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || System.Net.IPAddress.TryParse(uri.Host.Trim('[', ']'), out ip) && !System.Net.IPAddress.IsLoopback(ip))
            {
                // Not a URL, or a fixed IP address that the scripts name: the player calls host names only.
                failure = "Cannot connect to destination host";
                finished = true;
                return;
            }
            var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, uri);
            if (postData != null)
            {
                request.Content = new ByteArrayContent(postData);
                request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
            }
            foreach (var h in headers ?? new Dictionary<string, string>())
                if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
                {
                    request.Content.Headers.Remove(h.Key);
                    request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
            Interlocked.Increment(ref loading);
            Task.Run(async () =>
            {
                try
                {
                    using (var response = await client.SendAsync(request))
                    {
                        body = await response.Content.ReadAsByteArrayAsync();
                        if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
                catch (Exception e) { failure = e.InnerException?.Message ?? e.Message; }
                finished = true;
                Interlocked.Decrement(ref loading);
            });
        }

        public bool isDone { get { return finished; } }
        public float progress { get { return finished ? 1f : 0f; } }
        /// <summary>Null while loading and when the request went well, else what went wrong.</summary>
        public string error { get { return finished ? failure : null; } }
        public byte[] bytes { get { return finished ? body ?? new byte[0] : new byte[0]; } }
        public string text { get { return finished && body != null ? new UTF8Encoding(false).GetString(body).TrimStart('\uFEFF') : ""; } }
        /// <summary>The image loaded, as a blank placeholder (pixels are not kept on the stand-in); null until done.</summary>
        public Texture2D texture { get { return finished ? new Texture2D(8, 8) : null; } }

        public void Dispose() { }

        public static string EscapeURL(string s) { return EscapeURL(s, Encoding.UTF8); }
        public static string EscapeURL(string s, Encoding e) { return System.Web.HttpUtility.UrlEncode(s, e); }

        // A coroutine that yields a WWW runs it as a nested routine, one frame at a time, until it is done.
        bool IEnumerator.MoveNext() { return !finished; }
        object IEnumerator.Current { get { return null; } }
        void IEnumerator.Reset() { }
    }

    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }

        /// <summary>The fields, url-encoded as a browser posts a form.</summary>
        public byte[] data
        {
            get { return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => WWW.EscapeURL(f.Key) + "=" + WWW.EscapeURL(f.Value)))); }
        }
    }
}
