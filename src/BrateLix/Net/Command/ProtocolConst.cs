/*
 * Constants for two codes, 20004 and 30005, each shared by request and reply.
 */
namespace BrateLix.Net.Command
{
    public static class ProtocolConst
    {
        public const int CCMD20004 = 20004;
        public const int SCMD20004 = 20004;
        public const int CCMD30005 = 30005;
        public const int SCMD30005 = 30005;
    }
}
