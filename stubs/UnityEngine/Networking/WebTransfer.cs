// Stand-in for the Unity engine's web transport behind WWW: real HTTP (HttpWebRequest) and real
// file reads for file:// urls (and plain absolute paths), on a background thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;

namespace UnityEngine.Networking
{
    internal class WebTransfer
    {
        volatile bool done;
        public bool isDone { get { return done; } }
        public long status;
        public byte[] body = new byte[0];
        public string error;
        public string statusLine;
        public readonly Dictionary<string, string> responseHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public static WebTransfer Start(string url, string method, byte[] upload, IDictionary<string, string> headers, int timeoutSeconds, Action<WebTransfer> onDone)
        {
            var t = new WebTransfer();
            new Thread(() =>
            {
                try
                {
                    t.Run(url, method, upload, headers, timeoutSeconds);
                }
                catch (Exception e)
                {
                    t.Fail(e.Message);
                }
                if (onDone != null)
                {
                    try { onDone(t); }
                    catch (Exception e) { t.Fail(e.Message); }
                }
                t.done = true;
            }) { IsBackground = true, Name = "WebTransfer " + url }.Start();
            return t;
        }

        void Fail(string message)
        {
            error = message;
        }

        // file:///C:/a → C:/a, file:///home/a and file:////home/a → /home/a (a Windows-style \ counts as /); a url without a scheme is a path.
        internal static string LocalPath(string url)
        {
            if (url.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
            {
                string p = Uri.UnescapeDataString(url.Substring(5)).Replace('\\', '/').TrimStart('/');
                return p.Length > 1 && p[1] == ':' ? p : "/" + p;
            }
            return url.Contains("://") ? null : url;
        }

        void Run(string url, string method, byte[] upload, IDictionary<string, string> headers, int timeoutSeconds)
        {
            string path = LocalPath(url);
            if (path != null)
            {
                if (!File.Exists(path))
                {
                    Fail("Couldn't open file " + path);
                    return;
                }
                body = File.ReadAllBytes(path);
                status = 200;
                return;
            }
            var req = (HttpWebRequest)WebRequest.Create(url);
            req.Method = method;
            req.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            if (timeoutSeconds > 0) req.Timeout = req.ReadWriteTimeout = timeoutSeconds * 1000;
            if (headers != null)
                foreach (var h in headers)
                {
                    if (h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) req.ContentType = h.Value;
                    else if (h.Key.Equals("Accept", StringComparison.OrdinalIgnoreCase)) req.Accept = h.Value;
                    else if (h.Key.Equals("User-Agent", StringComparison.OrdinalIgnoreCase)) req.UserAgent = h.Value;
                    else req.Headers[h.Key] = h.Value;
                }
            if (upload != null && upload.Length > 0)
            {
                if (req.ContentType == null) req.ContentType = "application/x-www-form-urlencoded";
                req.ContentLength = upload.Length;
                using (Stream s = req.GetRequestStream()) s.Write(upload, 0, upload.Length);
            }
            HttpWebResponse resp;
            try
            {
                resp = (HttpWebResponse)req.GetResponse();
            }
            catch (WebException e) when (e.Response is HttpWebResponse)
            {
                resp = (HttpWebResponse)e.Response;
            }
            using (resp)
            {
                status = (long)resp.StatusCode;
                statusLine = (int)resp.StatusCode + " " + resp.StatusDescription;
                foreach (string k in resp.Headers.AllKeys) responseHeaders[k] = resp.Headers[k];
                using (var ms = new MemoryStream())
                {
                    resp.GetResponseStream().CopyTo(ms);
                    body = ms.ToArray();
                }
                if (status >= 400) error = statusLine;
            }
        }
    }
}
