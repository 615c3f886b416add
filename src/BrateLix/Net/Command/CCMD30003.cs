/*
 * Request carrying a cityId and a star value.
 */
namespace BrateLix.Net.Command
{
    public class CCMD30003 : BaseCommand
    {
        public int cityId;
        public int star;
    }
}
