// Stand-in for the engine's UnityWebRequest: a real GET through HttpClient, sent to GAME_WEB_SERVICES when set, failing as offline when not.
using System;
using System.Collections.Concurrent;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class DownloadHandler
    {
        public string text { get; internal set; }
    }

    public class UnityWebRequest : IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        // Requests whose answer has come; they are marked done on the game's thread at the start of a frame.
        static readonly ConcurrentQueue<UnityWebRequest> finished = new ConcurrentQueue<UnityWebRequest>();

        readonly string url;
        UnityWebRequestAsyncOperation operation;

        UnityWebRequest(string url) { this.url = url; }

        [ModuleInitializer]
        internal static void Hook() => Host.BeforeUpdate += Finish;

        static void Finish()
        {
            while (finished.TryDequeue(out var request)) request.operation.SetDone();
        }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri);

        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        public string error { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        /// <summary>
        /// Calling this again starts a second fetch in this stub, while Unity refuses a request
        /// that was already sent.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            operation = new UnityWebRequestAsyncOperation();
            Task.Run(Fetch).ContinueWith(_ => finished.Enqueue(this));
            return operation;
        }

        async Task Fetch()
        {
            var services = Environment.GetEnvironmentVariable("GAME_WEB_SERVICES");
            if (string.IsNullOrEmpty(services))
            {
                isNetworkError = true;
                error = "Cannot resolve destination host";
                return;
            }
            try
            {
                // Only the URL's path and query are kept, whereas Unity would contact the URL's
                // own host.
                var target = services.TrimEnd('/') + new Uri(url).PathAndQuery;
                using (var response = await client.GetAsync(target))
                {
                    var body = await response.Content.ReadAsByteArrayAsync();
                    downloadHandler.text = Encoding.UTF8.GetString(body);
                    int code = (int)response.StatusCode;
                    if (code >= 400)
                    {
                        isHttpError = true;
                        error = $"HTTP/1.1 {code} {response.ReasonPhrase}";
                    }
                }
            }
            catch (Exception)
            {
                isNetworkError = true;
                error = "Cannot connect to destination host";
            }
        }

        /// <summary>
        /// Dispose does nothing in this stub, while Unity releases the request's native resources.
        /// </summary>
        public void Dispose() { }
    }
}
