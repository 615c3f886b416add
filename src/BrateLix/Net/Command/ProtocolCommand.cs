/*
 * Enum with one member, the code PlayerModel handles as a step.
 */
namespace BrateLix.Net.Command
{
    public enum ProtocolCommand
    {
        CMD_30001 = 30001
    }
}
