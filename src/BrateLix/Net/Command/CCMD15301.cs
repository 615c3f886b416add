/*
 * Request carrying gid, pid and hole_num beyond the BaseCommand fields.
 */
namespace BrateLix.Net.Command
{
    public class CCMD15301 : BaseCommand
    {
        public int gid;
        public int pid;
        public int hole_num;
    }
}
