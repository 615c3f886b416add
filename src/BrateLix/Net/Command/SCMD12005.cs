/*
 * Reply with two drop lists, one of ints and one of TDropVO, both empty by default.
 */
using System.Collections.Generic;
using BralaVio.FightCorpse.VO.drop;

namespace BrateLix.Net.Command
{
    public class SCMD12005 : BaseCommand
    {
        public List<int> drop = new List<int>();
        public List<TDropVO> odrop = new List<TDropVO>();
    }
}
