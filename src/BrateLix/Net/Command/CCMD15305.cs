/*
 * Request with city and map ids, score, star, level, monster_num and a goods string.
 */
namespace BrateLix.Net.Command
{
    public class CCMD15305 : BaseCommand
    {
        public int cityId;
        public int mapId;
        public int score;
        public int star;
        public int level;
        public int monster_num;
        public string goods_str;
    }
}
