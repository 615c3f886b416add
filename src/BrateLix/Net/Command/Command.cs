/*
 * Two integer command codes held as named constants.
 */
namespace BrateLix.Net.Command
{
    public static class Command
    {
        public const int CCMD_15608 = 15608;
        public const int SCMD_30014 = 30014;
    }
}
