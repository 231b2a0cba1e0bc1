// Stand-in for the Unity engine: scene loading through the builders that the host registers,
// and the web requests, made for real through .NET's HttpClient (which follows http_proxy).
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The scene loads at the end of the frame: every object not kept is destroyed, then the
        /// scene's builder runs.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            return Engine.LoadSceneAsync(sceneBuildIndex);
        }
    }
}

namespace UnityEngine
{
    internal static class Web
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        /// <summary>
        /// The body and, for a failed request, the error text.
        /// </summary>
        internal static async Task<(string text, string error, bool network)> Get(string url)
        {
            try
            {
                using (HttpResponseMessage response = await client.GetAsync(url))
                {
                    string body = await response.Content.ReadAsStringAsync();
                    string error = response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
                    return (body, error, false);
                }
            }
            catch (Exception e)
            {
                return (string.Empty, e.Message, true);
            }
        }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        private readonly Task<(string text, string error, bool network)> request;

        public WWW(string url)
        {
            request = Task.Run(() => Web.Get(url));
        }

        /// <summary>
        /// The frames run faster than real time, so a frame waits for the answer (10 s at most):
        /// the coroutine goes on in the frame after the request, as with a quick network.
        /// </summary>
        public override bool keepWaiting
        {
            get { return !request.Wait(TimeSpan.FromSeconds(10)); }
        }

        public string text
        {
            get { return request.IsCompleted ? request.Result.text : string.Empty; }
        }

        public string error
        {
            get { return request.IsCompleted ? request.Result.error : null; }
        }

        public void Dispose()
        {
        }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler : IDisposable
    {
        internal string body = string.Empty;

        public string text
        {
            get { return body; }
        }

        public void Dispose()
        {
        }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    public class UnityWebRequest : IDisposable
    {
        private readonly string url;
        private string failure;
        private bool networkFailure;

        private UnityWebRequest(string url)
        {
            this.url = url;
        }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest(uri);
        }

        public DownloadHandler downloadHandler { get; set; } = new DownloadHandler();

        public string error
        {
            get { return failure; }
        }

        public bool isNetworkError
        {
            get { return networkFailure; }
        }

        public bool isHttpError
        {
            get { return failure != null && !networkFailure; }
        }

        /// <summary>
        /// Sends the request; the operation is done once the answer or the failure is in.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            UnityWebRequestAsyncOperation operation = new UnityWebRequestAsyncOperation();
            Task.Run(() => Web.Get(url)).ContinueWith(t =>
            {
                downloadHandler.body = t.Result.text;
                failure = t.Result.error;
                networkFailure = t.Result.network;
                operation.progress = 1f;
                operation.isDone = true;
            });
            return operation;
        }

        public void Dispose()
        {
        }
    }
}
