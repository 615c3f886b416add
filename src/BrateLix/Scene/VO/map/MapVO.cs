/*
 * One map's settings and its areas; GetMonsterNum totals the monsters of all areas.
 */
using System.Collections.Generic;

namespace BrateLix.Scene.VO.map
{
    public class MapVO
    {
        public int id;
        public int type;
        public string name;
        public int energy1;
        public int energy2;
        public int energy3;
        public int dropid;
        public int dropid1;
        public int dropid2;
        public int openday;
        public int gold;
        public string exp;
        public int bossAppear;
        public bool isOpened;
        public int star;
        public List<AreaVO> areas = new List<AreaVO>();

        /// <summary>
        /// Adds up every area's monsterList.Count: areas with 3 and 5 monsters give 8, and a map
        /// with no areas gives 0.
        /// </summary>
        public int GetMonsterNum()
        {
            int num = 0;
            foreach (AreaVO area in areas)
            {
                num += area.monsterList.Count;
            }
            return num;
        }
    }
}
