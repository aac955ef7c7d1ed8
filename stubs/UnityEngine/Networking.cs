// Stand-in for Unity's engine networking (UnityWebRequest): a real HTTP GET, sent to UNITY_WEB_SERVER when that is set.
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };

        public string url { get; set; }
        public int timeout { get; set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        public string error { get; private set; }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest { url = uri };
        public static UnityWebRequest Get(Uri uri) => Get(uri.AbsoluteUri);

        // Nothing native is held here.
        public void Dispose() { }

        public UnityWebRequestAsyncOperation SendWebRequest() => new UnityWebRequestAsyncOperation { m_Task = Send() };

        async Task Send()
        {
            string target = url, server = Application.Setting("UNITY_WEB_SERVER");
            if (server != null)
            {
                var s = new Uri(server);
                // Only scheme, host and port are replaced, so the path and query of url stay as
                // requested; Unity sends to url as given.
                target = new UriBuilder(url) { Scheme = s.Scheme, Host = s.Host, Port = s.Port }.Uri.AbsoluteUri;
            }
            using (var cts = new CancellationTokenSource())
            {
                if (timeout > 0) cts.CancelAfter(timeout * 1000);
                try
                {
                    using (var response = await client.GetAsync(target, cts.Token))
                    {
                        downloadHandler.text = await response.Content.ReadAsStringAsync(cts.Token);
                        isHttpError = (int)response.StatusCode >= 400;
                        if (isHttpError) error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
                catch (OperationCanceledException)
                {
                    isNetworkError = true;
                    error = "Request timeout";
                }
                catch (Exception)
                {
                    isNetworkError = true;
                    error = "Cannot connect to destination host";
                }
            }
        }
    }

    public class DownloadHandler
    {
        public string text { get; internal set; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal Task m_Task;
        public override bool isDone => m_Task.IsCompleted;
    }
}
