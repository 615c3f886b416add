using System.Collections.Generic;

namespace BrateLix.Net.Command
{
    public class SCMD12005 : BaseCommand
    {
        public List<int> drop = new List<int>();
        public int result;
        public int sceneid;
    }
}
