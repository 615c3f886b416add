/*
 * Request carrying mapId, cityId and model beyond the BaseCommand fields.
 */
namespace BrateLix.Net.Command
{
    public class CCMD12005 : BaseCommand
    {
        public int mapId;
        public int cityId;
        public int model;
    }
}
