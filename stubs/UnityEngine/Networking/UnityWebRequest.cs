// Stand-in for Unity's UnityEngine.Networking: UnityWebRequest doing real HTTP on a background task with a shared HttpClient.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        static readonly HttpClient client = new HttpClient();

        public string url;
        public string method = "GET";
        public UploadHandler uploadHandler;
        public DownloadHandler downloadHandler;

        readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        volatile bool done;
        long received, total;

        public UnityWebRequest(string url) { this.url = url; }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }

        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
            : this(url, method)
        {
            this.downloadHandler = downloadHandler;
            this.uploadHandler = uploadHandler;
        }

        public bool isDone { get { return done; } }
        public string error { get; private set; }
        public Result result { get; private set; }
        public long responseCode { get; private set; }

        public float downloadProgress
        {
            get
            {
                if (done) return 1f;
                long t = Interlocked.Read(ref total);
                return t > 0 ? (float)Interlocked.Read(ref received) / t : 0f;
            }
        }

        public void SetRequestHeader(string name, string value) { headers[name] = value; }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            // Runs the exchange on a thread-pool task, so responseCode, result, error and isDone
            // change off the calling thread; in Unity the engine advances the transfer itself.
            Task.Run(Run);
            return new UnityWebRequestAsyncOperation(this);
        }

        async Task Run()
        {
            try
            {
                using (var msg = new HttpRequestMessage(new HttpMethod(method), url))
                {
                    if (uploadHandler != null)
                    {
                        msg.Content = new ByteArrayContent(uploadHandler.data ?? new byte[0]);
                        msg.Content.Headers.TryAddWithoutValidation("Content-Type",
                            headers.ContainsKey("Content-Type") ? headers["Content-Type"] : uploadHandler.contentType ?? "application/octet-stream");
                    }
                    foreach (var h in headers)
                    {
                        if (!h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) msg.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    }
                    using (HttpResponseMessage resp = await client.SendAsync(msg, HttpCompletionOption.ResponseHeadersRead, cancel.Token))
                    {
                        responseCode = (long)resp.StatusCode;
                        Interlocked.Exchange(ref total, resp.Content.Headers.ContentLength ?? 0);
                        var body = new MemoryStream();
                        using (Stream s = await resp.Content.ReadAsStreamAsync(cancel.Token))
                        {
                            byte[] buf = new byte[81920];
                            int n;
                            while ((n = await s.ReadAsync(buf, 0, buf.Length, cancel.Token)) > 0)
                            {
                                body.Write(buf, 0, n);
                                Interlocked.Add(ref received, n);
                            }
                        }
                        if (downloadHandler != null) downloadHandler.Receive(body.ToArray());
                        if (responseCode >= 400)
                        {
                            result = Result.ProtocolError;
                            error = "HTTP/1.1 " + responseCode + " " + resp.ReasonPhrase;
                        }
                        else
                        {
                            result = Result.Success;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                result = Result.ConnectionError;
                // HttpClient's default 100-second timeout applies here, and any cancellation,
                // including the one Dispose makes, reads as "Request timeout"; Unity's own timeout
                // defaults to 0, meaning none.
                error = e is OperationCanceledException ? "Request timeout" : "Cannot connect to destination host (" + e.Message + ")";
            }
            finally
            {
                done = true;
            }
        }

        public void Dispose() { cancel.Cancel(); }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; private set; }

        internal UnityWebRequestAsyncOperation(UnityWebRequest request) { webRequest = request; }

        public override bool isDone { get { return webRequest.isDone; } }
        public override float progress { get { return webRequest.downloadProgress; } }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri)
        {
            return new UnityWebRequest(uri, "GET", new DownloadHandlerTexture(), null);
        }
    }
}
