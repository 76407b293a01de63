// Stands in for the Unity engine's UnityEngine.Networking: a web request that reads its URL (a
// file or an http address) in the background and is done when the text has arrived or the read
// has failed; its result tells which.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text { get; internal set; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError }

        private readonly string url;

        private UnityWebRequest(string url)
        {
            this.url = url;
        }

        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        public Result result { get; private set; } = Result.InProgress;

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri);
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var operation = new UnityWebRequestAsyncOperation();
            Task.Run(async () =>
            {
                try
                {
                    downloadHandler.text = await Read(new Uri(url));
                    result = Result.Success;
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    result = Result.ConnectionError;
                }
                operation.isDone = true;
            });
            return operation;
        }

        public void Dispose()
        {
        }

        private static async Task<string> Read(Uri uri)
        {
            if (uri.IsFile)
            {
                return await File.ReadAllTextAsync(uri.LocalPath);
            }

            using (var client = new HttpClient())
            {
                return await client.GetStringAsync(uri);
            }
        }
    }
}
