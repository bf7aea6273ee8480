// Stand-in for UnityEngine.Networking.UnityWebRequest, its async operation, download and upload handlers
// (Unity engine): real HTTP and file:// reads on a background thread; a coroutine yielding the operation waits for it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        readonly Dictionary<string, string> requestHeaders = new Dictionary<string, string>();
        WebTransfer transfer;

        public UnityWebRequest() : this(null, "GET") { }
        public UnityWebRequest(string url) : this(url, "GET") { }
        public UnityWebRequest(string url, string method) : this(url, method, null, null) { }
        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        {
            this.url = url;
            this.method = method;
            this.downloadHandler = downloadHandler;
            this.uploadHandler = uploadHandler;
        }

        public string url { get; set; }
        public string method { get; set; }
        public int timeout { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public bool disposeDownloadHandlerOnDispose { get; set; } = true;
        public bool disposeUploadHandlerOnDispose { get; set; } = true;

        public bool isDone { get { return transfer != null && transfer.isDone; } }
        public long responseCode { get { return isDone ? transfer.status : 0; } }
        public bool isNetworkError { get { return isDone && transfer.networkError; } }
        public bool isHttpError { get { return isDone && !transfer.networkError && transfer.status >= 400; } }
        public Result result
        {
            get { return !isDone ? Result.InProgress : isNetworkError ? Result.ConnectionError : isHttpError ? Result.ProtocolError : Result.Success; }
        }
        public string error
        {
            get { return !isDone ? null : isNetworkError ? transfer.error : isHttpError ? "HTTP/1.1 " + transfer.statusLine : null; }
        }
        public float downloadProgress { get { return transfer == null ? 0f : isDone ? 1f : transfer.downloadProgress; } }
        public float uploadProgress { get { return transfer == null ? 0f : isDone ? 1f : transfer.uploadProgress; } }
        public ulong downloadedBytes { get { return isDone ? (ulong)transfer.body.Length : 0; } }

        public void SetRequestHeader(string name, string value) { requestHeaders[name] = value; }
        public string GetRequestHeader(string name) { string v; return requestHeaders.TryGetValue(name, out v) ? v : null; }

        public string GetResponseHeader(string name)
        {
            string v;
            return isDone && transfer.responseHeaders.TryGetValue(name, out v) ? v : null;
        }

        public Dictionary<string, string> GetResponseHeaders()
        {
            return isDone ? new Dictionary<string, string>(transfer.responseHeaders) : null;
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var headers = new Dictionary<string, string>(requestHeaders);
            byte[] body = uploadHandler != null ? uploadHandler.data : null;
            if (uploadHandler != null && uploadHandler.contentType != null && !headers.Keys.Any(k => k.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)))
                headers["Content-Type"] = uploadHandler.contentType;
            var handler = downloadHandler;
            transfer = WebTransfer.Start(url, method, body, headers, timeout, t =>
            {
                if (handler != null && !t.networkError) handler.Receive(t.body);
            });
            return new UnityWebRequestAsyncOperation(this);
        }

        public void Abort()
        {
            if (transfer != null) transfer.Abort();
        }

        public void Dispose() { }

        public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, "GET", new DownloadHandlerBuffer(), null); }
        public static UnityWebRequest Delete(string uri) { return new UnityWebRequest(uri, "DELETE"); }
        public static UnityWebRequest Head(string uri) { return new UnityWebRequest(uri, "HEAD"); }

        public static UnityWebRequest Put(string uri, byte[] bodyData)
        {
            return new UnityWebRequest(uri, "PUT", new DownloadHandlerBuffer(), new UploadHandlerRaw(bodyData));
        }

        public static UnityWebRequest Put(string uri, string bodyData) { return Put(uri, Encoding.UTF8.GetBytes(bodyData)); }

        // As in Unity, a string body is sent url-escaped as a form.
        public static UnityWebRequest Post(string uri, string postData)
        {
            var up = new UploadHandlerRaw(Encoding.UTF8.GetBytes(WWW.EscapeURL(postData))) { contentType = "application/x-www-form-urlencoded" };
            return new UnityWebRequest(uri, "POST", new DownloadHandlerBuffer(), up);
        }

        public static UnityWebRequest Post(string uri, WWWForm formData)
        {
            var up = new UploadHandlerRaw(formData.data) { contentType = formData.headers["Content-Type"] };
            return new UnityWebRequest(uri, "POST", new DownloadHandlerBuffer(), up);
        }

        public static UnityWebRequest Post(string uri, Dictionary<string, string> formFields)
        {
            var form = new WWWForm();
            foreach (var kv in formFields) form.AddField(kv.Key, kv.Value);
            return Post(uri, form);
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        bool raised;

        internal UnityWebRequestAsyncOperation(UnityWebRequest request)
        {
            webRequest = request;
            EngineLoop.Frame += Poll;
        }

        public UnityWebRequest webRequest { get; private set; }

        // completed is raised once, on the engine's thread: by the frame pump or by whoever polls isDone first.
        void Poll()
        {
            if (raised || !webRequest.isDone) return;
            raised = true;
            EngineLoop.Frame -= Poll;
            Complete();
        }

        public override bool isDone
        {
            get
            {
                Poll();
                return raised;
            }
        }

        public override float progress { get { return webRequest.downloadProgress; } }
    }

    public class DownloadHandler : IDisposable
    {
        volatile byte[] received;

        internal virtual void Receive(byte[] bytes) { received = bytes; }

        public bool isDone { get { return received != null; } }
        public byte[] data { get { return received; } }
        public string text { get { return received == null ? null : WebText.Decode(received); } }

        public void Dispose() { }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
        public static string GetContent(UnityWebRequest www) { return www.downloadHandler.text; }
    }

    public sealed class DownloadHandlerTexture : DownloadHandler
    {
        Texture2D tex;

        public DownloadHandlerTexture() { }
        public DownloadHandlerTexture(bool readable) { }

        // Decoded on first use, on the engine's thread.
        public Texture2D texture
        {
            get
            {
                if (tex == null && data != null)
                {
                    var t = new Texture2D(2, 2);
                    if (t.LoadImage(data)) tex = t;
                }
                return tex;
            }
        }

        public static Texture2D GetContent(UnityWebRequest www) { return ((DownloadHandlerTexture)www.downloadHandler).texture; }
    }

    public sealed class DownloadHandlerAssetBundle : DownloadHandler
    {
        readonly string url;
        AssetBundle bundle;

        public DownloadHandlerAssetBundle(string url, uint crc) { this.url = url; }

        public AssetBundle assetBundle
        {
            get
            {
                if (bundle == null && data != null) bundle = AssetBundle.FromBytes(data, WebText.FileName(url));
                return bundle;
            }
        }

        public static AssetBundle GetContent(UnityWebRequest www) { return ((DownloadHandlerAssetBundle)www.downloadHandler).assetBundle; }
    }

    public sealed class DownloadHandlerFile : DownloadHandler
    {
        readonly string path;

        public DownloadHandlerFile(string path) { this.path = path; }

        public bool removeFileOnAbort { get; set; }

        internal override void Receive(byte[] bytes)
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            Directory.CreateDirectory(dir);
            File.WriteAllBytes(path, bytes);
            base.Receive(bytes);
        }
    }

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

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri) { return GetTexture(uri, false); }
        public static UnityWebRequest GetTexture(string uri, bool nonReadable)
        {
            return new UnityWebRequest(uri, "GET", new DownloadHandlerTexture(!nonReadable), null);
        }
    }

    public static class UnityWebRequestAssetBundle
    {
        public static UnityWebRequest GetAssetBundle(string uri) { return GetAssetBundle(uri, 0); }
        public static UnityWebRequest GetAssetBundle(string uri, uint crc)
        {
            return new UnityWebRequest(uri, "GET", new DownloadHandlerAssetBundle(uri, crc), null);
        }
    }
}
