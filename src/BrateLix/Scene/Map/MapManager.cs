using System.Collections.Generic;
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
                FuBenAwardDic[vo.cityid + "_" + vo.star] = vo;
            }
            foreach (CareerVO vo in ConfigDataManager.Instance.LoadFileToList<CareerVO>("career.txt"))
            {
                CareerDic[vo.id] = vo;
            }
        }
    }
}
