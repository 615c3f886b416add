/*
 * An area holds only its monster list, which MapVO.GetMonsterNum counts.
 */
using System.Collections.Generic;

namespace BrateLix.Scene.VO.map
{
    public class AreaVO
    {
        public List<AreaMonsterVO> monsterList = new List<AreaMonsterVO>();
    }
}
