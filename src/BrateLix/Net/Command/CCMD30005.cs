/*
 * Request with a code, a price string defaulting to "0", an isEquip flag and two id lists.
 */
using System.Collections.Generic;

namespace BrateLix.Net.Command
{
    public class CCMD30005 : BaseCommand
    {
        public string code;
        public string price = "0";
        public bool isEquip;
        public List<int> partList = new List<int>();
        public List<int> skillIdList = new List<int>();
    }
}
