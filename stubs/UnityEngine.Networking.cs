// Stand-in for Unity's web requests: reads file:// URIs at once; anything else, or a missing file, is a network error.
using System;
using System.IO;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; }
    }

    public class UnityWebRequest
    {
        private readonly Uri uri;
        public bool isNetworkError { get; private set; }
        public bool isHttpError => false;
        public string error { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        private UnityWebRequest(Uri uri) { this.uri = uri; }

        public static UnityWebRequest Get(Uri uri) => new UnityWebRequest(uri);

        /// <summary>
        /// Unlike Unity, the request finishes before this returns, so downloadHandler.text is ready
        /// without yielding.
        /// </summary>
        public AsyncOperation SendWebRequest()
        {
            if (uri.IsFile && File.Exists(uri.LocalPath))
                downloadHandler.text = File.ReadAllText(uri.LocalPath);
            else
            {
                isNetworkError = true;
                error = "Cannot connect to destination host";
            }
            return new AsyncOperation();
        }

        public void Dispose() { downloadHandler.text = null; }
    }
}
