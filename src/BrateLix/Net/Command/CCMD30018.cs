/*
 * Carries the career that PlayerModel stores before it resends player info.
 */
namespace BrateLix.Net.Command
{
    public class CCMD30018 : BaseCommand
    {
        public int career;
    }
}
