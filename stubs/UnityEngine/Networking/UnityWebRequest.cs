// Stand-in for Unity's UnityEngine.Networking.UnityWebRequest (the engine can't be had here): real
// HTTP requests; the operation that SendWebRequest hands back is done when the answer is in.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    /// <summary>
    /// Imitates Unity's web request types: SendWebRequest sends a real HTTP request on a background
    /// task, which fills the download handler, response code and error and then sets the done flag
    /// that the returned operation reports.
    /// </summary>
    public class DownloadHandler
    {
        internal byte[] bytes = new byte[0];

        public string text { get { return Encoding.UTF8.GetString(bytes); } }
    }

    public class DownloadHandlerBuffer : DownloadHandler { }

    public class UploadHandler
    {
        internal byte[] bytes;

        public byte[] data { get { return bytes; } }

        public string contentType { get; set; }
    }

    public class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { bytes = data; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequest request;

        public override bool isDone { get { return request.isDone; } }
    }

    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET";
        public const string kHttpVerbPOST = "POST";

        readonly Dictionary<string, string> requestHeaders = new Dictionary<string, string>();
        volatile bool done;

        public UnityWebRequest() { }

        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        {
            this.url = url;
            this.method = method;
            this.downloadHandler = downloadHandler;
            this.uploadHandler = uploadHandler;
        }

        public string url { get; set; }

        public string method { get; set; } = kHttpVerbGET;

        public int timeout { get; set; }

        public DownloadHandler downloadHandler { get; set; }

        public UploadHandler uploadHandler { get; set; }

        public bool isDone { get { return done; } }

        public bool isNetworkError { get; private set; }

        public bool isHttpError { get { return responseCode >= 400; } }

        public string error { get; private set; }

        public long responseCode { get; private set; }

        public void SetRequestHeader(string name, string value) { requestHeaders[name] = value; }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            // Unlike Unity, where a request without a download handler keeps no body, this stub
            // supplies a buffer so that the body is always kept.
            if (downloadHandler == null) downloadHandler = new DownloadHandlerBuffer();
            HttpRequestMessage request = new HttpRequestMessage(new HttpMethod(method), url);
            if (uploadHandler != null && uploadHandler.data != null)
            {
                request.Content = new ByteArrayContent(uploadHandler.data);
                request.Content.Headers.TryAddWithoutValidation("Content-Type", uploadHandler.contentType ?? "application/octet-stream");
            }
            foreach (KeyValuePair<string, string> h in requestHeaders)
                if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
                {
                    request.Content.Headers.Remove(h.Key);
                    request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
            Task.Run(() => Run(request));
            return new UnityWebRequestAsyncOperation { request = this };
        }

        async Task Run(HttpRequestMessage request)
        {
            try
            {
                // A timeout of 0 means no limit in Unity, but in this stub it gives a 15-second
                // limit.
                using (var cts = new System.Threading.CancellationTokenSource(TimeSpan.FromSeconds(timeout > 0 ? timeout : 15)))
                using (HttpResponseMessage response = await WWW.client.SendAsync(request, cts.Token))
                {
                    downloadHandler.bytes = await response.Content.ReadAsByteArrayAsync();
                    responseCode = (int)response.StatusCode;
                    if (!response.IsSuccessStatusCode) error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                isNetworkError = true;
                error = e is TaskCanceledException ? "Request timeout" : "Cannot connect to destination host";
            }
            done = true;
        }

        /// <summary>
        /// Empty in this stub, while Unity frees the request's native resources here.
        /// </summary>
        public void Dispose() { }
    }
}
