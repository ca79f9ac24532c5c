// Stands in for the game's server, which is not rebuilt: an HTTP listener on 127.0.0.1 (a free port, see
// Url). For each POST /<url> (url may hold '/', e.g. lobby/rewardAd) it writes the line "POST <url> <body>"
// to the writer it was given, then answers with the file <answers folder>/<url>.json, read afresh at each
// request (so a run can change an answer between two steps), or {"result":0} when there is none. It holds
// no game rules.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace GameServer
{
    public sealed class GameServerStandIn : IDisposable
    {
        private readonly string m_strAnswersFolder;
        private readonly TextWriter m_pWriter;
        private readonly HttpListener m_pListener = new HttpListener();

        public GameServerStandIn(string answersFolder, TextWriter writer)
        {
            m_strAnswersFolder = Path.GetFullPath(answersFolder);
            m_pWriter = writer;
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://127.0.0.1:" + port;
            m_pListener.Prefixes.Add(Url + "/");
            m_pListener.Start();
            m_pListener.BeginGetContext(OnRequest, null);
        }

        // The base address, e.g. http://127.0.0.1:40123 (no trailing '/').
        public string Url { get; private set; }

        private void OnRequest(IAsyncResult result)
        {
            HttpListenerContext context;
            try
            {
                context = m_pListener.EndGetContext(result);
            }
            catch (Exception)
            {
                // The listener was closed.
                return;
            }
            m_pListener.BeginGetContext(OnRequest, null);

            string url = Uri.UnescapeDataString(context.Request.Url.AbsolutePath.TrimStart('/'));
            string body;
            using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            lock (m_pWriter)
            {
                m_pWriter.WriteLine("POST " + url + " " + body);
                m_pWriter.Flush();
            }
            string file = Path.Combine(m_strAnswersFolder, url + ".json");
            byte[] answer = Encoding.UTF8.GetBytes(File.Exists(file) ? File.ReadAllText(file) : "{\"result\":0}");
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(answer, 0, answer.Length);
            context.Response.Close();
        }

        public void Dispose()
        {
            m_pListener.Close();
        }
    }
}
