// Stand-in for UnityEngine.Networking's UnityWebRequest and the older WWW: a real HTTP GET through
// HttpClient with a short time-out. Offline (the device setting) it fails at once, as on a phone.
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    class HttpGet
    {
        public Task<(long code, byte[] body, string error)> task;

        public HttpGet(string url)
        {
            task = Application.internetReachability == NetworkReachability.NotReachable
                ? Task.FromResult((0L, (byte[])null, "Cannot resolve destination host"))
                : Fetch(url);
        }

        static async Task<(long, byte[], string)> Fetch(string url)
        {
            try
            {
                // A 5 s time-out here; UnityWebRequest sets no time-out by default.
                using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };
                using var response = await client.GetAsync(url).ConfigureAwait(false);
                var body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                return ((long)response.StatusCode, body, response.IsSuccessStatusCode ? null : $"HTTP/1.1 {(int)response.StatusCode} {response.ReasonPhrase}");
            }
            catch (Exception e)
            {
                return (0, null, e.Message);
            }
        }

        public (long code, byte[] body, string error) Result => task.Result;
        // The frame waits for the answer, so the yielding coroutine resumes on the next frame.
        public bool Pending => !task.Wait(Timeout.Infinite);
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        HttpGet get;
        public WWW(string url) { get = new HttpGet(url); }
        public override bool keepWaiting => get.Pending;
        public string error => get.Result.error;
        public Texture2D texture => new Texture2D(get.Result.body);
        public void Dispose() { }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public string text;
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal HttpGet get;
        public override bool keepWaiting => get.Pending;
    }

    public class UnityWebRequest : IDisposable
    {
        string url;
        HttpGet get;

        public static UnityWebRequest Get(string uri) => new UnityWebRequest { url = uri };

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            get = new HttpGet(url);
            return new UnityWebRequestAsyncOperation { get = get };
        }

        public bool isNetworkError => get.Result.code == 0;
        public bool isHttpError => get.Result.code >= 400;
        public string error => get.Result.error;
        public DownloadHandler downloadHandler => new DownloadHandler { text = get.Result.body == null ? null : System.Text.Encoding.UTF8.GetString(get.Result.body) };
        public void Dispose() { }
    }
}
