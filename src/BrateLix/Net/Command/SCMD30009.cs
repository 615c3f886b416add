/*
 * Reply carrying a drop list of ints, empty by default.
 */
using System.Collections.Generic;

namespace BrateLix.Net.Command
{
    public class SCMD30009 : BaseCommand
    {
        public List<int> drop = new List<int>();
    }
}
