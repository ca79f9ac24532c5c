// Stands in for the engine's UnityWebRequestAsyncOperation (UnityEngine.Networking): what
// SendWebRequest returns and a coroutine yields; the loop's WaitForCompletion finishes the request.
namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        private readonly UnityWebRequest m_pRequest;

        internal UnityWebRequestAsyncOperation(UnityWebRequest request)
        {
            m_pRequest = request;
        }

        public UnityWebRequest webRequest
        {
            get { return m_pRequest; }
        }

        public override void WaitForCompletion()
        {
            m_pRequest.WaitForCompletion();
        }

        internal void MarkDone()
        {
            isDone = true;
        }
    }
}
