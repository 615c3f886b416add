/*
 * Request carrying a list of task ids, empty by default.
 */
using System.Collections.Generic;

namespace BrateLix.Net.Command
{
    public class CCMD15609 : BaseCommand
    {
        public List<int> task_ids = new List<int>();
    }
}
