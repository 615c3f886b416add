/*
 * Reply carrying a single reviveCost value.
 */
namespace BrateLix.Net.Command
{
    public class SCMD20004 : BaseCommand
    {
        public int reviveCost;
    }
}
