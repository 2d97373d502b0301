// Stand-in for UnityEngine's WWW (plain engine): http(s) URLs are fetched with HttpWebRequest and file:// URLs or
// plain paths are read from disk, on a worker thread; isDone turns true on the frame loop (Engine.Poll) once the
// worker is through, so coroutines can wait on it. Fetch is the shared worker (UnityWebRequest uses it too).
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly Fetch fetch;
        readonly string url;
        Texture2D tex;
        AssetBundle bundle;
        public WWW(string url)
        {
            this.url = url;
            fetch = new Fetch(url, "GET", null);
            Engine.Poll(() => isDone = fetch.done || fetch.disposed);
        }
        public bool isDone { get; private set; }
        public override bool keepWaiting => !isDone;
        public float progress => isDone ? 1f : fetch.progress;
        public string error => isDone ? fetch.error : null;
        public byte[] bytes => isDone && fetch.data != null ? fetch.data : new byte[0];
        public string text => isDone ? Fetch.Text(bytes) : "";
        public Texture2D texture
        {
            get
            {
                if (tex == null && isDone) { tex = new Texture2D(8, 8) { name = Path.GetFileNameWithoutExtension(url) }; tex.LoadImage(bytes); }
                return tex;
            }
        }
        public AudioClip GetAudioClip() => isDone ? AudioClip.FromBytes(Path.GetFileNameWithoutExtension(url), bytes) : null;
        public AssetBundle assetBundle => bundle ?? (bundle = isDone && error == null ? AssetBundle.Open(bytes, Path.GetFileName(url)) : null);
        public void Dispose() => fetch.Dispose();
    }

    sealed class Fetch : IDisposable
    {
        internal volatile bool done, disposed, networkError;
        internal volatile float progress;
        internal byte[] data;
        internal string error;
        internal long code;
        HttpWebRequest request;

        internal Fetch(string url, string method, byte[] body)
        {
            ThreadPool.QueueUserWorkItem(_ => Run(url, method, body));
        }

        internal static string Text(byte[] d)
        {
            var s = Encoding.UTF8.GetString(d ?? new byte[0]);
            return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
        }

        void Run(string url, string method, byte[] body)
        {
            try
            {
                if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                    Http(url, method, body);
                else
                {
                    string path = url;
                    if (url.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
                        path = Uri.TryCreate(url, UriKind.Absolute, out var u) && u.IsFile && u.Host == "" ? u.LocalPath : url.Substring(5).TrimStart('/').Insert(0, "/");
                    data = File.ReadAllBytes(path);
                    code = 200;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
                networkError = code == 0;
            }
            progress = 1f;
            done = true;
        }

        void Http(string url, string method, byte[] body)
        {
            request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = method;
            if (body != null)
            {
                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = body.Length;
                using (var s = request.GetRequestStream()) s.Write(body, 0, body.Length);
            }
            HttpWebResponse response;
            try { response = (HttpWebResponse)request.GetResponse(); }
            catch (WebException e) when (e.Response is HttpWebResponse r) { response = r; }
            using (response)
            using (var s = response.GetResponseStream())
            using (var m = new MemoryStream())
            {
                code = (long)response.StatusCode;
                var buf = new byte[16384];
                for (int n; (n = s.Read(buf, 0, buf.Length)) > 0 && !disposed;)
                {
                    m.Write(buf, 0, n);
                    if (response.ContentLength > 0) progress = Math.Min(0.99f, (float)m.Length / response.ContentLength);
                }
                data = m.ToArray();
                if (code >= 400) error = code + " " + response.StatusDescription;
            }
        }

        public void Dispose()
        {
            disposed = true;
            try { request?.Abort(); } catch (Exception) { }
        }
    }
}
