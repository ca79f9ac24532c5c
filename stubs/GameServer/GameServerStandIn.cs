// PENDING W1
namespace GameServer
{
    public class GameServerStandIn : System.IDisposable
    {
        public GameServerStandIn(string answers, System.IO.TextWriter output) { }
        public string Url { get { return null; } }
        public void Dispose() { }
    }
}
