/*
 * Request carrying a single id beyond the BaseCommand fields.
 */
namespace BrateLix.Net.Command
{
    public class CCMD30007 : BaseCommand
    {
        public int id;
    }
}
