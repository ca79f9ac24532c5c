// Stands in for the engine's UnityWebRequest (UnityEngine.Networking): a real HTTP request made with
// HttpClient. SendWebRequest starts it; it is done when the coroutine loop waits for its operation
// (WaitForCompletion, at most `timeout` seconds, or 100 s when timeout is 0), or on the first frame, or the
// first isDone read, after the answer arrived. Then responseCode, error, isNetworkError, isHttpError and
// downloadHandler hold the answer, as in the engine.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET";
        public const string kHttpVerbPOST = "POST";

        // HttpClient's own limit, used when the request sets no timeout, so a silent server cannot hold the game.
        private const int DEFAULT_TIMEOUT_SECONDS = 100;

        private static readonly HttpClient s_pClient = new HttpClient(new SocketsHttpHandler { UseCookies = false })
        {
            Timeout = Timeout.InfiniteTimeSpan,
        };

        // 127.0.0.1 (the game-server stand-in) is reached directly, whatever proxy the machine names.
        private static readonly HttpClient s_pLoopbackClient = new HttpClient(new SocketsHttpHandler { UseCookies = false, UseProxy = false })
        {
            Timeout = Timeout.InfiniteTimeSpan,
        };

        private sealed class Answer
        {
            public long m_lCode;
            public byte[] m_aBody;
            public string m_strError;
            public bool m_isNetworkError;
            public bool m_isHttpError;
            public Dictionary<string, string> m_dHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }

        private readonly List<KeyValuePair<string, string>> m_lRequestHeaders = new List<KeyValuePair<string, string>>();
        private Dictionary<string, string> m_dResponseHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private Task<Answer> m_pTask;
        private CancellationTokenSource m_pCancel;
        private UnityWebRequestAsyncOperation m_pOperation;
        private bool m_isDone;
        private bool m_isAborted;
        private bool m_isPolling;

        public UnityWebRequest()
        {
            method = kHttpVerbGET;
        }

        public UnityWebRequest(string url) : this()
        {
            this.url = url;
        }

        public UnityWebRequest(string url, string method)
        {
            this.url = url;
            this.method = method;
        }

        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler)
        {
            this.url = url;
            this.method = method;
            this.downloadHandler = downloadHandler;
            this.uploadHandler = uploadHandler;
        }

        public string url { get; set; }
        public string method { get; set; }
        public UploadHandler uploadHandler { get; set; }
        public DownloadHandler downloadHandler { get; set; }

        // Seconds; 0: no limit of its own.
        public int timeout { get; set; }

        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }

        public bool isDone
        {
            get
            {
                Finish();
                return m_isDone;
            }
        }

        public void SetRequestHeader(string name, string value)
        {
            if (m_pTask != null)
            {
                throw new InvalidOperationException("UnityWebRequest has already been sent; its request headers cannot be changed");
            }
            m_lRequestHeaders.RemoveAll(h => string.Equals(h.Key, name, StringComparison.OrdinalIgnoreCase));
            m_lRequestHeaders.Add(new KeyValuePair<string, string>(name, value));
        }

        public string GetRequestHeader(string name)
        {
            foreach (KeyValuePair<string, string> header in m_lRequestHeaders)
            {
                if (string.Equals(header.Key, name, StringComparison.OrdinalIgnoreCase))
                {
                    return header.Value;
                }
            }
            return null;
        }

        public string GetResponseHeader(string name)
        {
            string value;
            return m_dResponseHeaders.TryGetValue(name, out value) ? value : null;
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (m_pTask != null)
            {
                throw new InvalidOperationException("UnityWebRequest has already been sent; a request can be sent only once");
            }
            m_pOperation = new UnityWebRequestAsyncOperation(this);

            HttpRequestMessage message;
            try
            {
                message = BuildMessage();
            }
            catch (Exception e)
            {
                // A malformed url or header fails the request the way the engine does: as a network error.
                m_pTask = Task.FromResult(new Answer { m_isNetworkError = true, m_strError = e.Message });
                return m_pOperation;
            }

            m_pCancel = new CancellationTokenSource(TimeSpan.FromSeconds(timeout > 0 ? timeout : DEFAULT_TIMEOUT_SECONDS));
            m_pTask = Run(message, m_pCancel.Token);
            m_isPolling = true;
            EngineLoop.OnFrame += Poll;
            return m_pOperation;
        }

        private HttpRequestMessage BuildMessage()
        {
            HttpRequestMessage message = new HttpRequestMessage(new HttpMethod(method), url);
            byte[] body = uploadHandler != null ? uploadHandler.data : null;
            if (body != null)
            {
                message.Content = new ByteArrayContent(body);
                string contentType = GetRequestHeader("Content-Type") ?? uploadHandler.contentType ?? "application/octet-stream";
                message.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(contentType);
            }
            foreach (KeyValuePair<string, string> header in m_lRequestHeaders)
            {
                if (string.Equals(header.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                if (!message.Headers.TryAddWithoutValidation(header.Key, header.Value) && message.Content != null)
                {
                    message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
            }
            return message;
        }

        private static async Task<Answer> Run(HttpRequestMessage message, CancellationToken token)
        {
            Answer answer = new Answer();
            try
            {
                HttpClient client = message.RequestUri.IsLoopback ? s_pLoopbackClient : s_pClient;
                using (message)
                using (HttpResponseMessage response = await client.SendAsync(message, token).ConfigureAwait(false))
                {
                    answer.m_aBody = await response.Content.ReadAsByteArrayAsync(token).ConfigureAwait(false);
                    answer.m_lCode = (long)response.StatusCode;
                    foreach (KeyValuePair<string, IEnumerable<string>> header in response.Headers)
                    {
                        answer.m_dHeaders[header.Key] = string.Join(", ", header.Value);
                    }
                    foreach (KeyValuePair<string, IEnumerable<string>> header in response.Content.Headers)
                    {
                        answer.m_dHeaders[header.Key] = string.Join(", ", header.Value);
                    }
                    if (answer.m_lCode >= 400)
                    {
                        answer.m_isHttpError = true;
                        answer.m_strError = "HTTP/1.1 " + answer.m_lCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (OperationCanceledException)
            {
                answer = new Answer { m_isNetworkError = true, m_strError = "Request timeout" };
            }
            catch (HttpRequestException e)
            {
                SocketException socket = e.InnerException as SocketException;
                string text = socket != null && socket.SocketErrorCode == SocketError.ConnectionRefused
                    ? "Cannot connect to destination host"
                    : socket != null && socket.SocketErrorCode == SocketError.HostNotFound ? "Cannot resolve destination host" : e.Message;
                answer = new Answer { m_isNetworkError = true, m_strError = text };
            }
            catch (Exception e)
            {
                answer = new Answer { m_isNetworkError = true, m_strError = e.Message };
            }
            return answer;
        }

        // Blocks until the answer is in (bounded by the timeout), then fills in the results.
        internal void WaitForCompletion()
        {
            if (m_pTask == null || m_isDone)
            {
                return;
            }
            try
            {
                m_pTask.Wait();
            }
            catch (AggregateException)
            {
                // Run turns every failure into an answer; nothing reaches here but a fault of the runtime.
            }
            Finish();
        }

        private void Poll()
        {
            Finish();
        }

        private void Finish()
        {
            if (m_isDone || m_pTask == null || !m_pTask.IsCompleted)
            {
                return;
            }
            StopPolling();
            if (m_pCancel != null)
            {
                m_pCancel.Dispose();
                m_pCancel = null;
            }
            Answer answer = m_pTask.Status == TaskStatus.RanToCompletion
                ? m_pTask.Result
                : new Answer { m_isNetworkError = true, m_strError = "Request failed" };
            if (m_isAborted)
            {
                answer = new Answer { m_isNetworkError = true, m_strError = "Request aborted" };
            }

            responseCode = answer.m_lCode;
            error = answer.m_strError;
            isNetworkError = answer.m_isNetworkError;
            isHttpError = answer.m_isHttpError;
            m_dResponseHeaders = answer.m_dHeaders;
            if (downloadHandler != null && !isNetworkError)
            {
                downloadHandler.Receive(answer.m_aBody);
            }
            m_isDone = true;
            m_pOperation.MarkDone();
        }

        private void StopPolling()
        {
            if (m_isPolling)
            {
                m_isPolling = false;
                EngineLoop.OnFrame -= Poll;
            }
        }

        public void Abort()
        {
            if (m_pTask == null || m_isDone)
            {
                return;
            }
            m_isAborted = true;
            if (m_pCancel != null)
            {
                m_pCancel.Cancel();
            }
            WaitForCompletion();
        }

        public void Dispose()
        {
            Abort();
            StopPolling();
        }
    }
}
