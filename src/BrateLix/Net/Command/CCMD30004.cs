/*
 * Request carrying a single goods_id beyond the BaseCommand fields.
 */
namespace BrateLix.Net.Command
{
    public class CCMD30004 : BaseCommand
    {
        public int goods_id;
    }
}
