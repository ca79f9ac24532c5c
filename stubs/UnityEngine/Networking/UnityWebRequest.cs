// Stands in for the engine's UnityWebRequest (UnityEngine.Networking): a real HTTP request made with
// HttpClient. A coroutine that yields the operation SendWebRequest returns goes on once the answer is in;
// then error, isNetworkError, isHttpError and downloadHandler hold it, as in the engine.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;

namespace UnityEngine.Networking
{
    public class UploadHandlerRaw
    {
        internal readonly byte[] m_aData;

        public UploadHandlerRaw(byte[] data)
        {
            m_aData = data;
        }
    }

    public class DownloadHandlerBuffer
    {
        public string text { get; internal set; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        private readonly UnityWebRequest m_pRequest;

        internal UnityWebRequestAsyncOperation(UnityWebRequest request)
        {
            m_pRequest = request;
        }

        public override void WaitForCompletion()
        {
            m_pRequest.Finish();
            isDone = true;
        }
    }

    public class UnityWebRequest : IDisposable
    {
        // The game-server stand-in is on 127.0.0.1: reached directly, whatever proxy the machine names.
        private static readonly HttpClient s_pClient = new HttpClient(new SocketsHttpHandler { UseProxy = false });

        private readonly HttpRequestMessage m_pMessage;
        private readonly Dictionary<string, string> m_dHeaders = new Dictionary<string, string>();
        private System.Threading.Tasks.Task<HttpResponseMessage> m_pTask;
        private bool m_isDone;

        public UploadHandlerRaw uploadHandler;
        public DownloadHandlerBuffer downloadHandler;

        public UnityWebRequest(string url, string method)
        {
            m_pMessage = new HttpRequestMessage(new HttpMethod(method), url);
        }

        public string error { get; private set; }
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }

        public void SetRequestHeader(string name, string value)
        {
            m_dHeaders[name] = value;
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (uploadHandler != null)
            {
                m_pMessage.Content = new ByteArrayContent(uploadHandler.m_aData);
            }
            foreach (KeyValuePair<string, string> header in m_dHeaders)
            {
                if (header.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase) && m_pMessage.Content != null)
                {
                    m_pMessage.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(header.Value);
                }
                else
                {
                    m_pMessage.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
            }
            m_pTask = s_pClient.SendAsync(m_pMessage);
            return new UnityWebRequestAsyncOperation(this);
        }

        // Waits for the answer and keeps it.
        internal void Finish()
        {
            if (m_isDone)
            {
                return;
            }
            m_isDone = true;
            try
            {
                HttpResponseMessage response = m_pTask.GetAwaiter().GetResult();
                string body = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                if (downloadHandler != null)
                {
                    downloadHandler.text = body;
                }
                // Any status outside 200 to 299 counts as an HTTP error here. Unity sets
                // isHttpError only for codes of 400 and above.
                if (!response.IsSuccessStatusCode)
                {
                    isHttpError = true;
                    error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception)
            {
                // Every failure gets this one message, whether a refused connection, a timeout or
                // a failed read of the body, and downloadHandler.text is then left unset. Unity
                // reports the specific cause.
                isNetworkError = true;
                error = "Cannot connect to destination host";
            }
        }

        public void Dispose()
        {
            m_pMessage.Dispose();
        }
    }
}
