/*
 * Base of the command classes here; NetManager shows a reply's non-empty error text as a tip.
 */
using System.Collections.Generic;
using BrateLix.Scene.Task;

namespace BrateLix.Net.Command
{
    public class BaseCommand
    {
        public Dictionary<int, int> gotGoodsDic = new Dictionary<int, int>();
        public List<TaskVO> huoDongList = new List<TaskVO>();
        public string error;
    }
}
