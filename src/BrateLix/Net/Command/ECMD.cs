/*
 * Enum naming three command codes, one matching PlayerModel's career case.
 */
namespace BrateLix.Net.Command
{
    public enum ECMD
    {
        ECMD_EXP = 20001,
        ECMD_LEVEL_UP = 20002,
        ECMD_30018 = 30018
    }
}
