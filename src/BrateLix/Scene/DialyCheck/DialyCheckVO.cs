/*
 * One daily-check entry; claiming its id grants num of the goods it names.
 */
namespace BrateLix.Scene.DialyCheck
{
    public class DialyCheckVO
    {
        public int id;
        public int goods;
        public int num;
        public int status;
    }
}
