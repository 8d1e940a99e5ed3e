// Stand-in for Unity's UnityWebRequest and its handlers (UploadHandlerRaw, DownloadHandlerBuffer,
// DownloadHandlerTexture, CertificateHandler) and WWWForm: requests really go out through .NET's
// HttpClient; the operation that SendWebRequest returns is done on the first frame after the response is in.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Only text fields exist; Unity's WWWForm can also take binary data, which turns its body into
    /// multipart form data.
    /// </summary>
    public class WWWForm
    {
        readonly StringBuilder body = new StringBuilder();
        public void AddField(string fieldName, string value)
        {
            if (body.Length > 0) body.Append('&');
            body.Append(WebUtility.UrlEncode(fieldName)).Append('=').Append(WebUtility.UrlEncode(value));
        }
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
        public byte[] data => Encoding.UTF8.GetBytes(body.ToString());
    }
}

namespace UnityEngine.Networking
{
    public class UploadHandler : IDisposable
    {
        public byte[] data { get; protected set; }
        public string contentType { get; set; }
        public void Dispose() { }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }

    public class DownloadHandler : IDisposable
    {
        public byte[] data { get; private set; }
        public string text => data == null ? null : Encoding.UTF8.GetString(data);
        internal virtual void Received(byte[] bytes) { data = bytes; }
        public void Dispose() { }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler { }

    public sealed class DownloadHandlerTexture : DownloadHandler
    {
        public DownloadHandlerTexture() { }
        /// <summary>
        /// readable is ignored here; in Unity it decides whether the loaded texture's pixels stay
        /// readable from script.
        /// </summary>
        public DownloadHandlerTexture(bool readable) { }
        public Texture2D texture { get; private set; }
        internal override void Received(byte[] bytes)
        {
            base.Received(bytes);
            texture = new Texture2D(2, 2);
            texture.LoadImage(bytes);
        }
    }

    /// <summary>
    /// No request here takes a certificate handler, so every request gets HttpClient's default
    /// certificate checks.
    /// </summary>
    public class CertificateHandler : IDisposable
    {
        protected virtual bool ValidateCertificate(byte[] certificateData) => false;
        public void Dispose() { }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
        internal new void Complete() => base.Complete();
    }

    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        static readonly List<(UnityWebRequest req, Task<(long code, byte[] body, string error)> task)> pending = new List<(UnityWebRequest, Task<(long, byte[], string)>)>();
        static bool hooked;

        readonly List<(string name, string value)> headers = new List<(string, string)>();
        UnityWebRequestAsyncOperation operation;

        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerBuffer() };
        /// <summary>The string goes URL-encoded as a form body.</summary>
        public static UnityWebRequest Post(string uri, string postData)
            => new UnityWebRequest(uri, "POST")
            {
                uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(WebUtility.UrlEncode(postData ?? ""))) { contentType = "application/x-www-form-urlencoded" },
                downloadHandler = new DownloadHandlerBuffer()
            };
        public static UnityWebRequest Post(string uri, WWWForm formData)
            => new UnityWebRequest(uri, "POST")
            {
                uploadHandler = new UploadHandlerRaw(formData.data) { contentType = "application/x-www-form-urlencoded" },
                downloadHandler = new DownloadHandlerBuffer()
            };

        public string url { get; set; }
        public string method { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError => responseCode >= 400;

        public void SetRequestHeader(string name, string value) => headers.Add((name, value));

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            // A second send returns the first operation; Unity refuses a second send of the same
            // request with an exception.
            if (operation != null) return operation;
            operation = new UnityWebRequestAsyncOperation { webRequest = this };
            var message = new HttpRequestMessage(new HttpMethod(method), url);
            if (uploadHandler?.data != null)
            {
                message.Content = new ByteArrayContent(uploadHandler.data);
                message.Content.Headers.TryAddWithoutValidation("Content-Type", uploadHandler.contentType ?? "application/octet-stream");
            }
            foreach (var (name, value) in headers)
            {
                if (string.Equals(name, "Content-Type", StringComparison.OrdinalIgnoreCase))
                {
                    if (message.Content == null) continue;
                    message.Content.Headers.Remove("Content-Type");
                    message.Content.Headers.TryAddWithoutValidation(name, value);
                }
                else if (!message.Headers.TryAddWithoutValidation(name, value)) message.Content?.Headers.TryAddWithoutValidation(name, value);
            }
            lock (pending)
            {
                pending.Add((this, Run(message)));
                if (!hooked) { hooked = true; EngineLoop.OnFixedStep += Poll; }
            }
            return operation;
        }

        [Obsolete("Use SendWebRequest.")]
        public UnityWebRequestAsyncOperation Send() => SendWebRequest();

        static async Task<(long, byte[], string)> Run(HttpRequestMessage message)
        {
            try
            {
                using (var response = await client.SendAsync(message).ConfigureAwait(false))
                {
                    byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    long code = (long)response.StatusCode;
                    return (code, body, code >= 400 ? $"HTTP/1.1 {code} {response.ReasonPhrase}" : null);
                }
            }
            catch (Exception e) { return (0, null, "Cannot connect to destination host: " + e.Message); }
        }

        // On the frame loop: finish the requests whose responses are in, so callbacks run on the main thread.
        static void Poll()
        {
            List<(UnityWebRequest req, Task<(long code, byte[] body, string error)> task)> done;
            lock (pending)
            {
                done = pending.FindAll(p => p.task.IsCompleted);
                pending.RemoveAll(p => p.task.IsCompleted);
            }
            foreach (var (req, task) in done)
            {
                var (code, body, error) = task.Result;
                req.responseCode = code;
                req.error = error;
                req.isNetworkError = code == 0;
                if (body != null) req.downloadHandler?.Received(body);
                req.operation.Complete();
            }
        }

        /// <summary>
        /// Does nothing, unlike Unity's, which frees the request's resources and by default its
        /// handlers; here a request in flight runs on and Poll still completes its operation.
        /// </summary>
        public void Dispose() { }
    }
}
