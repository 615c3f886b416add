/*
 * Carries the id of the mail whose unclaimed award PlayerModel pays out.
 */
namespace BrateLix.Net.Command
{
    public class CCMD61001 : BaseCommand
    {
        public int id;
    }
}
