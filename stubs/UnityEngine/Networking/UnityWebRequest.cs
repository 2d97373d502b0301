// Stand-in for UnityEngine.Networking's UnityWebRequest and its buffer handlers (plain engine): Send starts the
// shared worker (real HTTP, or a file read for file:// URLs and plain paths); isDone, responseCode and the download
// handler's data are filled on the frame loop (Engine.Poll) once the worker is through.
using System;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        readonly string url, method;
        Fetch fetch;
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public bool disposeDownloadHandlerOnDispose { get; set; }
        public bool disposeUploadHandlerOnDispose { get; set; }
        public bool isDone { get; private set; }
        public bool isNetworkError { get; private set; }
        public string error { get; private set; }
        public long responseCode { get; private set; }
        public float downloadProgress => isDone ? 1f : fetch == null ? 0f : fetch.progress;

        public void Send()
        {
            if (fetch != null) return;
            var f = fetch = new Fetch(url, method, uploadHandler?.data);
            Engine.Poll(() =>
            {
                if (f.disposed) return true;
                if (!f.done) return false;
                responseCode = f.code;
                error = f.error;
                isNetworkError = f.networkError;
                if (downloadHandler != null) downloadHandler.data = f.data;
                isDone = true;
                return true;
            });
        }

        public void Dispose()
        {
            fetch?.Dispose();
            if (disposeDownloadHandlerOnDispose) downloadHandler?.Dispose();
            if (disposeUploadHandlerOnDispose) uploadHandler?.Dispose();
        }
    }

    public class DownloadHandler : IDisposable
    {
        public byte[] data { get; internal set; }
        public string text => data == null ? null : Fetch.Text(data);
        public void Dispose() { }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler { }

    public class UploadHandler : IDisposable
    {
        public byte[] data { get; protected set; }
        public void Dispose() { }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }
}
