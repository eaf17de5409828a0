// Stand-in for Unity's UnityEngine.WWW and WWWForm (the engine can't be had here): real HTTP
// requests (GET, or POST with a form or bytes) and file:// reads; a coroutine that yields the WWW
// resumes when it is done. An address without a scheme (the game's data tables name their CDN files
// so) is taken relative to GAME_SERVER_URL, the setting that points the game at its server.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }

        public Dictionary<string, string> headers
        {
            get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
        }

        public byte[] data
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (KeyValuePair<string, string> f in fields)
                {
                    if (sb.Length > 0) sb.Append('&');
                    sb.Append(Uri.EscapeDataString(f.Key)).Append('=').Append(Uri.EscapeDataString(f.Value));
                }
                return Encoding.UTF8.GetBytes(sb.ToString());
            }
        }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        /// <summary>
        /// Requests here give up after 15 seconds with "Request timeout"; Unity's WWW has no
        /// timeout of its own.
        /// </summary>
        internal static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };

        readonly object gate = new object();
        volatile bool done;
        byte[] body = new byte[0];
        string failure;

        public WWW(string url) : this(url, null, null) { }

        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            url = Resolve(url);
            if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
            {
                string path = url.Substring("file://".Length);
                if (File.Exists(path)) body = File.ReadAllBytes(path);
                else failure = "Couldn't open file " + path;
                done = true;
                return;
            }
            HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
            if (postData != null)
            {
                request.Content = new ByteArrayContent(postData);
                string type = "application/x-www-form-urlencoded";
                if (headers != null && headers.TryGetValue("Content-Type", out string given)) type = given;
                request.Content.Headers.TryAddWithoutValidation("Content-Type", type);
            }
            if (headers != null)
                foreach (KeyValuePair<string, string> h in headers)
                    if (h.Key != "Content-Type") request.Headers.TryAddWithoutValidation(h.Key, h.Value);
            Task.Run(() => Send(request));
        }

        internal static string Resolve(string url)
        {
            if (url.Contains("://")) return url;
            string server = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
            return new Uri(new Uri(string.IsNullOrEmpty(server) ? "http://127.0.0.1:8090/" : server), url).ToString();
        }

        async Task Send(HttpRequestMessage request)
        {
            try
            {
                using (HttpResponseMessage response = await client.SendAsync(request))
                {
                    byte[] data = await response.Content.ReadAsByteArrayAsync();
                    lock (gate)
                    {
                        body = data;
                        if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                lock (gate) failure = e is TaskCanceledException ? "Request timeout" : "Cannot connect to destination host";
            }
            done = true;
        }

        public override bool keepWaiting { get { return !done; } }

        public string error { get { lock (gate) return done ? failure : null; } }

        public byte[] bytes { get { lock (gate) return body; } }

        public string text
        {
            get
            {
                if (!done) throw new InvalidOperationException("WWW is not ready downloading yet");
                lock (gate) return Encoding.UTF8.GetString(body);
            }
        }

        public Texture2D texture
        {
            get
            {
                Texture2D t = new Texture2D(2, 2);
                t.LoadImage(bytes);
                return t;
            }
        }

        /// <summary>
        /// Does nothing in this stub, so a request in flight runs on, unlike Unity, which aborts
        /// the download.
        /// </summary>
        public void Dispose() { }
    }
}
