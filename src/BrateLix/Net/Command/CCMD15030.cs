/*
 * Request carrying a single gid beyond the BaseCommand fields.
 */
namespace BrateLix.Net.Command
{
    public class CCMD15030 : BaseCommand
    {
        public int gid;
    }
}
