/*
 * Request carrying one goods string beyond the BaseCommand fields.
 */
namespace BrateLix.Net.Command
{
    public class CCMD30010 : BaseCommand
    {
        public string goods_str;
    }
}
