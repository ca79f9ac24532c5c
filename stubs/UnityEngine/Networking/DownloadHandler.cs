// Stands in for the engine's DownloadHandler and DownloadHandlerBuffer (UnityEngine.Networking): keeps the
// body a UnityWebRequest received.
using System.Text;

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        private byte[] m_aData;

        public byte[] data
        {
            get { return m_aData; }
        }

        // The body read as UTF-8 (a byte order mark dropped); null before anything arrived.
        public string text
        {
            get
            {
                if (m_aData == null)
                {
                    return null;
                }
                int start = m_aData.Length >= 3 && m_aData[0] == 0xEF && m_aData[1] == 0xBB && m_aData[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(m_aData, start, m_aData.Length - start);
            }
        }

        public bool isDone { get; private set; }

        internal void Receive(byte[] body)
        {
            m_aData = body ?? new byte[0];
            isDone = true;
        }
    }

    public sealed class DownloadHandlerBuffer : DownloadHandler
    {
    }
}
