/*
 * Challenge counters named like the keys that PlayerModel's 59001 case fills.
 */
namespace BrateLix.Net.Command
{
    public class SCMD59001 : BaseCommand
    {
        public int last_time;
        public int left_times;
        public int total_times;
    }
}
