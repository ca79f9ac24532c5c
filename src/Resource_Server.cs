public class Resource_Server
{
    /// <summary>
    /// Channel types of PlayerManager.ChannelType (0 is the guest login).
    /// </summary>
    public static class ChannelSetId
    {
        public const int GOOGLE = 1;
        public const int GAEM_CENTER = 2;
    }
}
