/*
 * Reply carrying part and skill id lists, both empty by default.
 */
using System.Collections.Generic;

namespace BrateLix.Net.Command
{
    public class SCMD30012 : BaseCommand
    {
        public List<int> partList = new List<int>();
        public List<int> skillIdList = new List<int>();
    }
}
