/*
 * Request carrying a single id beyond the BaseCommand fields.
 */
namespace BrateLix.Net.Command
{
    public class CCMD15062 : BaseCommand
    {
        public int id;
    }
}
