/*
 * Loads city, stage-award and career config into dictionaries; ResetMapData then marks which
 * stages are open, and their stars, from the player's saved map rows. Stages belong to cities, so
 * a stage lookup goes through its city and returns null when either is missing. A city counts as
 * open when any of its stages is open.
 */
using System.Collections.Generic;
using LitJson;
using BrateLix.Local;
using BrateLix.Scene.VO.map;
using BralaVio.FightCorpse.VO.Player;
using Welrinex.GameBase.SDK;

namespace BrateLix.Scene.Map
{
    public class MapManager
    {
        private static readonly MapManager _instance = new MapManager();

        public static MapManager Instance
        {
            get
            {
                return MapManager._instance;
            }
        }

        public Dictionary<int, CityVO> CityDic = new Dictionary<int, CityVO>();
        public Dictionary<string, FuBenAwardVO> FuBenAwardDic = new Dictionary<string, FuBenAwardVO>();
        public Dictionary<int, CareerVO> CareerDic = new Dictionary<int, CareerVO>();

        public CityVO GetCityVOById(int cityId)
        {
            CityVO vo;
            CityDic.TryGetValue(cityId, out vo);
            return vo;
        }

        public MapVO GeMapVOById(int cityId, int mapId)
        {
            CityVO city = GetCityVOById(cityId);
            return city == null ? null : city.GetMapVo(mapId);
        }

        public FuBenAwardVO GetFuBenAwardVO(string key)
        {
            FuBenAwardVO vo;
            FuBenAwardDic.TryGetValue(key, out vo);
            return vo;
        }

        public CareerVO GetCareerInfo(int career)
        {
            CareerVO vo;
            CareerDic.TryGetValue(career, out vo);
            return vo;
        }

        public void InitData()
        {
            foreach (CityVO vo in ConfigDataManager.Instance.LoadFileToList<CityVO>("map.txt"))
            {
                CityDic[vo.id] = vo;
            }
            foreach (FuBenAwardVO vo in ConfigDataManager.Instance.LoadFileToList<FuBenAwardVO>("fubenaward.txt"))
            {
                // The key looks like "3_2" for city 3 at star 2; GetFuBenAwardVO needs the same
                // form.
                FuBenAwardDic[vo.cityid + "_" + vo.star] = vo;
            }
            foreach (CareerVO vo in ConfigDataManager.Instance.LoadFileToList<CareerVO>("career.txt"))
            {
                CareerDic[vo.id] = vo;
            }
        }

        // Opened stages and stars from the local server's player_map rows.
        public void ResetMapData()
        {
            LocalManager.Instance.Login();
            FlightModel model = new FlightModel();
            JsonData rows = model.GetPlayerMap();
            for (int i = 0; i < rows.Count; i++)
            {
                MapVO map = GeMapVOById(model.intval(rows[i]["city_id"]), model.intval(rows[i]["map_id"]));
                // Rows naming an unknown city or stage are skipped, and stages with no row keep
                // their earlier isOpened and star.
                if (map != null)
                {
                    // A stage is open only when status_1 is above 0 and isshow reads exactly "1",
                    // so status_1 of 2 with isshow 0 stays closed.
                    map.isOpened = model.intval(rows[i]["status_1"]) > 0 && rows[i]["isshow"].ToString() == "1";
                    map.star = model.intval(rows[i]["star_1"]);
                }
            }
            // This runs after all rows are applied, so each city reflects the final state of its
            // stages.
            foreach (CityVO city in CityDic.Values)
            {
                city.isOpened = city.maps.Exists(m => m.isOpened);
            }
        }
    }
}
