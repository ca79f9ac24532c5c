// Stands in for the engine's UploadHandler and UploadHandlerRaw (UnityEngine.Networking): the body a
// UnityWebRequest sends.

namespace UnityEngine.Networking
{
    public class UploadHandler
    {
        private readonly byte[] m_aData;

        protected UploadHandler(byte[] data)
        {
            m_aData = data;
        }

        public byte[] data
        {
            get { return m_aData; }
        }

        // Sent as Content-Type unless the request sets that header itself.
        public string contentType { get; set; }
    }

    public sealed class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) : base(data)
        {
        }
    }
}
