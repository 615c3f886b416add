/*
 * Carries the daily-check id that PlayerModel looks up in dialyCheckList.
 */
namespace BrateLix.Net.Command
{
    public class CCMD61000 : BaseCommand
    {
        public int id;
    }
}
