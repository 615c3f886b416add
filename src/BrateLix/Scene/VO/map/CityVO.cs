/*
 * A city with an open flag and its maps, searched by map id.
 */
using System.Collections.Generic;

namespace BrateLix.Scene.VO.map
{
    public class CityVO
    {
        public int id;
        public bool isOpened;
        public List<MapVO> maps = new List<MapVO>();

        public MapVO GetMapVo(int mapId)
        {
            // Returns the first map with that id, or null when none matches.
            return maps.Find(m => m.id == mapId);
        }
    }
}
