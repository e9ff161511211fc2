// Stand-in of the Unity engine's web requests (UnityWebRequest, DownloadHandler, WWWForm, WWW): real HTTP,
// done when the request is sent. The setting SCHOOL_SERVER (for instance http://127.0.0.1:5080) replaces
// the scheme and host of https://school-server.example in every request.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;

namespace UnityEngine.Networking
{
    public class DownloadHandler : IDisposable
    {
        public byte[] data { get; internal set; } = new byte[0];
        public string text { get { return Encoding.UTF8.GetString(data); } }
        public bool isDone { get; internal set; }
        public void Dispose() { }
    }
    public sealed class DownloadHandlerBuffer : DownloadHandler { }
    public class UploadHandler : IDisposable { public byte[] data; public void Dispose() { } }
    public sealed class UploadHandlerRaw : UploadHandler { public UploadHandlerRaw(byte[] data) { this.data = data; } }

    public sealed class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }
        public const string kHttpVerbGET = "GET", kHttpVerbPOST = "POST";
        /// <summary>
        /// Every request uses this shared client's fixed 15-second limit, and the timeout field is
        /// never read, whereas Unity aborts a request after timeout seconds and waits without limit
        /// when it is 0.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };
        readonly Dictionary<string, string> headers = new Dictionary<string, string>();

        public string url;
        public string method;
        public int timeout;
        public DownloadHandler downloadHandler = new DownloadHandlerBuffer();
        public UploadHandler uploadHandler;
        public Result result { get; private set; } = Result.InProgress;
        public string error { get; private set; }
        public long responseCode { get; private set; }
        public bool isDone { get; private set; }
        public bool isNetworkError { get { return result == Result.ConnectionError; } }
        public bool isHttpError { get { return result == Result.ProtocolError; } }
        public float downloadProgress { get { return isDone ? 1f : 0f; } }
        internal string contentType;

        public UnityWebRequest() { }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, kHttpVerbGET); }
        public static UnityWebRequest Post(string uri, WWWForm form)
        {
            return new UnityWebRequest(uri, kHttpVerbPOST) { uploadHandler = new UploadHandlerRaw(form.data), contentType = "application/x-www-form-urlencoded" };
        }
        public static UnityWebRequest Post(string uri, string postData)
        {
            return new UnityWebRequest(uri, kHttpVerbPOST) { uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(WWWForm.Escape(postData))), contentType = "application/x-www-form-urlencoded" };
        }
        public void SetRequestHeader(string name, string value) { headers[name] = value; }
        public static string EscapeURL(string s) { return WWWForm.Escape(s); }

        /// <summary>The address actually called: the school server's host replaced by the SCHOOL_SERVER setting.</summary>
        public static string Resolve(string uri)
        {
            const string host = "https://school-server.example";
            string server = Environment.GetEnvironmentVariable("SCHOOL_SERVER");
            if (!string.IsNullOrEmpty(server) && uri.StartsWith(host, StringComparison.OrdinalIgnoreCase))
                return server.TrimEnd('/') + uri.Substring(host.Length);
            return uri;
        }

        /// <summary>
        /// The call blocks until the reply is in, so the returned operation is already done,
        /// whereas Unity's SendWebRequest returns at once and the request finishes over later
        /// frames.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            try
            {
                var request = new HttpRequestMessage(new HttpMethod(method ?? kHttpVerbGET), Resolve(url));
                if (uploadHandler != null)
                {
                    request.Content = new ByteArrayContent(uploadHandler.data ?? new byte[0]);
                    request.Content.Headers.TryAddWithoutValidation("Content-Type", contentType ?? "application/octet-stream");
                }
                foreach (var h in headers)
                    if (!request.Headers.TryAddWithoutValidation(h.Key, h.Value) && request.Content != null)
                        request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                using (var response = client.SendAsync(request).GetAwaiter().GetResult())
                {
                    responseCode = (long)response.StatusCode;
                    downloadHandler.data = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    if (response.IsSuccessStatusCode) result = Result.Success;
                    else { result = Result.ProtocolError; error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase; }
                }
            }
            catch (Exception e) when (e is HttpRequestException || e is System.Threading.Tasks.TaskCanceledException || e is InvalidOperationException || e is UriFormatException)
            {
                result = Result.ConnectionError;
                error = "Cannot connect to destination host";
            }
            isDone = true;
            downloadHandler.isDone = true;
            var op = new UnityWebRequestAsyncOperation { webRequest = this };
            op.Complete();
            return op;
        }

        /// <summary>
        /// Abort does nothing in this stub, since a request has already finished when
        /// SendWebRequest returns, while Unity's Abort halts a request still in progress.
        /// </summary>
        public void Abort() { }
        public void Dispose() { }
    }
}
