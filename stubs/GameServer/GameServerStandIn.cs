// Stands in for the game's server, which is not rebuilt: an HTTP listener on 127.0.0.1 (a free port,
// see Url). For each POST /<url> (url may hold '/', e.g. lobby/rewardAd) it writes the line
// "POST <url> <body>" to the writer it was given, then answers with the file <answers folder>/<url>.json,
// read afresh at each request (so a run can change an answer between two steps), or {"result":0} when
// there is no such file. It holds no game rules.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace GameServer
{
    public sealed class GameServerStandIn : IDisposable
    {
        public const string DEFAULT_ANSWER = "{\"result\":0}";

        private const int MAX_HEADER_BYTES = 64 * 1024;

        private readonly string m_strAnswersFolder;
        private readonly TextWriter m_pWriter;
        private readonly object m_pWriterLock = new object();
        private readonly TcpListener m_pListener;
        private readonly CancellationTokenSource m_pStop = new CancellationTokenSource();
        private readonly Task m_pAcceptTask;
        private int m_iRequestCount;

        // answersFolder: where <url>.json answers are read; writer: gets one line per request (may be null).
        public GameServerStandIn(string answersFolder, TextWriter writer)
        {
            m_strAnswersFolder = Path.GetFullPath(answersFolder ?? ".");
            m_pWriter = writer ?? TextWriter.Null;
            m_pListener = new TcpListener(IPAddress.Loopback, 0);
            m_pListener.Start();
            Port = ((IPEndPoint)m_pListener.LocalEndpoint).Port;
            Url = "http://127.0.0.1:" + Port.ToString(CultureInfo.InvariantCulture);
            m_pAcceptTask = Task.Run(AcceptLoop);
        }

        public int Port { get; private set; }

        // The base address, e.g. http://127.0.0.1:40123 (no trailing '/').
        public string Url { get; private set; }

        public string AnswersFolder
        {
            get { return m_strAnswersFolder; }
        }

        // How many POST requests were answered so far.
        public int RequestCount
        {
            get { return Volatile.Read(ref m_iRequestCount); }
        }

        public void Dispose()
        {
            if (m_pStop.IsCancellationRequested)
            {
                return;
            }
            m_pStop.Cancel();
            m_pListener.Stop();
            try
            {
                m_pAcceptTask.Wait(TimeSpan.FromSeconds(5));
            }
            catch (AggregateException)
            {
                // The accept loop ends by the listener's stop.
            }
            m_pStop.Dispose();
        }

        private async Task AcceptLoop()
        {
            while (!m_pStop.IsCancellationRequested)
            {
                TcpClient client;
                try
                {
                    client = await m_pListener.AcceptTcpClientAsync(m_pStop.Token).ConfigureAwait(false);
                }
                catch (Exception)
                {
                    // Stopped (Dispose) or the listener failed: no more requests.
                    return;
                }
                _ = Task.Run(() => Serve(client));
            }
        }

        private async Task Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    // One request per connection: every answer closes it.
                    Request request = await ReadRequest(stream).ConfigureAwait(false);
                    if (request == null)
                    {
                        return;
                    }
                    byte[] answer;
                    int status;
                    string contentType = "application/json; charset=utf-8";
                    if (request.m_strMethod != "POST")
                    {
                        status = 405;
                        answer = Encoding.UTF8.GetBytes("only POST is served");
                        contentType = "text/plain; charset=utf-8";
                    }
                    else if (!IsSafeUrl(request.m_strUrl))
                    {
                        status = 400;
                        answer = Encoding.UTF8.GetBytes("bad url");
                        contentType = "text/plain; charset=utf-8";
                    }
                    else
                    {
                        Log(request);
                        status = 200;
                        answer = Encoding.UTF8.GetBytes(ReadAnswer(request.m_strUrl));
                        Interlocked.Increment(ref m_iRequestCount);
                    }
                    await WriteResponse(stream, status, contentType, answer).ConfigureAwait(false);
                }
                catch (IOException)
                {
                    // The client went away.
                }
                catch (SocketException)
                {
                    // The client went away.
                }
                catch (ObjectDisposedException)
                {
                    // Disposed while serving.
                }
            }
        }

        private void Log(Request request)
        {
            string body = request.m_strBody.Replace("\r\n", " ").Replace('\n', ' ').Replace('\r', ' ');
            lock (m_pWriterLock)
            {
                m_pWriter.WriteLine("POST " + request.m_strUrl + " " + body);
                m_pWriter.Flush();
            }
        }

        private string ReadAnswer(string url)
        {
            string path = Path.Combine(m_strAnswersFolder, url.Replace('/', Path.DirectorySeparatorChar) + ".json");
            try
            {
                if (File.Exists(path))
                {
                    return File.ReadAllText(path, Encoding.UTF8);
                }
            }
            catch (IOException)
            {
                // Being rewritten at this moment: answer as if there were none.
            }
            return DEFAULT_ANSWER;
        }

        // A url names a file inside the answers folder: no empty, "." or ".." segment, no '\\' or ':'.
        private static bool IsSafeUrl(string url)
        {
            if (string.IsNullOrEmpty(url) || url.IndexOf('\\') >= 0 || url.IndexOf(':') >= 0 || url.IndexOf('\0') >= 0)
            {
                return false;
            }
            foreach (string segment in url.Split('/'))
            {
                if (segment.Length == 0 || segment == "." || segment == "..")
                {
                    return false;
                }
            }
            return true;
        }

        private sealed class Request
        {
            public string m_strMethod;
            public string m_strUrl;
            public string m_strBody;
        }

        private static async Task<Request> ReadRequest(NetworkStream stream)
        {
            // Head: up to the blank line.
            List<byte> head = new List<byte>();
            byte[] one = new byte[1];
            while (true)
            {
                int read = await stream.ReadAsync(one, 0, 1).ConfigureAwait(false);
                if (read == 0)
                {
                    return null;
                }
                head.Add(one[0]);
                int n = head.Count;
                if (n >= 4 && head[n - 4] == '\r' && head[n - 3] == '\n' && head[n - 2] == '\r' && head[n - 1] == '\n')
                {
                    break;
                }
                if (n > MAX_HEADER_BYTES)
                {
                    return null;
                }
            }
            string[] lines = Encoding.ASCII.GetString(head.ToArray()).Split(new[] { "\r\n" }, StringSplitOptions.None);
            string[] requestLine = lines[0].Split(' ');
            if (requestLine.Length < 2)
            {
                return null;
            }

            int contentLength = 0;
            bool isChunked = false;
            for (int i = 1; i < lines.Length; i++)
            {
                int colon = lines[i].IndexOf(':');
                if (colon <= 0)
                {
                    continue;
                }
                string name = lines[i].Substring(0, colon).Trim();
                string value = lines[i].Substring(colon + 1).Trim();
                if (name.Equals("Content-Length", StringComparison.OrdinalIgnoreCase))
                {
                    int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out contentLength);
                }
                else if (name.Equals("Transfer-Encoding", StringComparison.OrdinalIgnoreCase) && value.IndexOf("chunked", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    isChunked = true;
                }
                else if (name.Equals("Expect", StringComparison.OrdinalIgnoreCase) && value.Equals("100-continue", StringComparison.OrdinalIgnoreCase))
                {
                    byte[] proceed = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
                    await stream.WriteAsync(proceed, 0, proceed.Length).ConfigureAwait(false);
                }
            }

            byte[] body = isChunked ? await ReadChunked(stream).ConfigureAwait(false) : await ReadExactly(stream, contentLength).ConfigureAwait(false);
            if (body == null)
            {
                return null;
            }

            string target = requestLine[1];
            int query = target.IndexOf('?');
            if (query >= 0)
            {
                target = target.Substring(0, query);
            }
            Request request = new Request();
            request.m_strMethod = requestLine[0].ToUpperInvariant();
            request.m_strUrl = Uri.UnescapeDataString(target.TrimStart('/'));
            request.m_strBody = Encoding.UTF8.GetString(body);
            return request;
        }

        private static async Task<byte[]> ReadExactly(NetworkStream stream, int count)
        {
            byte[] buffer = new byte[count];
            int offset = 0;
            while (offset < count)
            {
                int read = await stream.ReadAsync(buffer, offset, count - offset).ConfigureAwait(false);
                if (read == 0)
                {
                    return null;
                }
                offset += read;
            }
            return buffer;
        }

        private static async Task<string> ReadLine(NetworkStream stream)
        {
            StringBuilder line = new StringBuilder();
            byte[] one = new byte[1];
            while (true)
            {
                int read = await stream.ReadAsync(one, 0, 1).ConfigureAwait(false);
                if (read == 0)
                {
                    return null;
                }
                if (one[0] == '\n')
                {
                    return line.ToString().TrimEnd('\r');
                }
                line.Append((char)one[0]);
            }
        }

        private static async Task<byte[]> ReadChunked(NetworkStream stream)
        {
            MemoryStream body = new MemoryStream();
            while (true)
            {
                string sizeLine = await ReadLine(stream).ConfigureAwait(false);
                if (sizeLine == null)
                {
                    return null;
                }
                int semicolon = sizeLine.IndexOf(';');
                if (semicolon >= 0)
                {
                    sizeLine = sizeLine.Substring(0, semicolon);
                }
                int size;
                if (!int.TryParse(sizeLine.Trim(), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out size))
                {
                    return null;
                }
                if (size == 0)
                {
                    // Trailers, up to the blank line.
                    while (true)
                    {
                        string trailer = await ReadLine(stream).ConfigureAwait(false);
                        if (trailer == null || trailer.Length == 0)
                        {
                            return body.ToArray();
                        }
                    }
                }
                byte[] chunk = await ReadExactly(stream, size).ConfigureAwait(false);
                if (chunk == null || await ReadLine(stream).ConfigureAwait(false) == null)
                {
                    return null;
                }
                body.Write(chunk, 0, chunk.Length);
            }
        }

        private static async Task WriteResponse(NetworkStream stream, int status, string contentType, byte[] body)
        {
            string reason = status == 200 ? "OK" : status == 400 ? "Bad Request" : "Method Not Allowed";
            string head = "HTTP/1.1 " + status.ToString(CultureInfo.InvariantCulture) + " " + reason + "\r\n"
                + "Content-Type: " + contentType + "\r\n"
                + "Content-Length: " + body.Length.ToString(CultureInfo.InvariantCulture) + "\r\n"
                + "Connection: close\r\n\r\n";
            byte[] headBytes = Encoding.ASCII.GetBytes(head);
            await stream.WriteAsync(headBytes, 0, headBytes.Length).ConfigureAwait(false);
            await stream.WriteAsync(body, 0, body.Length).ConfigureAwait(false);
            await stream.FlushAsync().ConfigureAwait(false);
        }
    }
}
