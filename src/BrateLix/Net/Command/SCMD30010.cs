/*
 * Reply carrying a single gold amount.
 */
namespace BrateLix.Net.Command
{
    public class SCMD30010 : BaseCommand
    {
        public int gold;
    }
}
