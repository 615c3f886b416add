/*
 * Equipment and VIP rules: loads VIP levels from vip.txt keyed by level, prices a strengthen step,
 * decides whether the gold covers it, and builds an EquipVO from a backpack GoodsInfo.
 * NoticeManager and StrengthenWindow both call CanStrenWithGold, so a change here moves both.
 */
using System.Collections.Generic;
using BralaVio.FightCorpse.VO.Equip;
using BralaVio.FightCorpse.VO.Role;
using BrateLix.Scene.VO.BackPack;
using Welrinex.GameBase.SDK;

namespace BralaVio.FightCorpse.Common
{
    public class EquipManager
    {
        private static readonly EquipManager _instance = new EquipManager();

        public static EquipManager Instance
        {
            get
            {
                return EquipManager._instance;
            }
        }

        /// <summary>
        /// Highest strengthen level; an equip at this level cannot be strengthened further.
        /// </summary>
        public const int MAX_STRAN_LEVEL = 10;

        public Dictionary<int, VIPVO> VIPDic = new Dictionary<int, VIPVO>();

        public VIPVO GetVIPVO(int level)
        {
            VIPVO vo;
            VIPDic.TryGetValue(level, out vo);
            return vo;
        }

        public int GetStrenCost(EquipVO vo)
        {
            // The cost grows with the current level: with stren_gold 100, level 0 costs 100 and
            // level 4 costs 500.
            return vo.basic.stren_gold * (vo.level + 1);
        }

        public bool CanStrenWithGold(EquipVO vo, int gold)
        {
            // All three must hold: the equip allows strengthening, it is below the cap, and the
            // gold covers the cost at its current level.
            return vo.CanStren() && vo.level < MAX_STRAN_LEVEL && gold >= GetStrenCost(vo);
        }

        public EquipVO GetEquipByGoodsInfo(GoodsInfo info)
        {
            EquipVO vo = new EquipVO();
            vo.id = info.id;
            vo.basicId = info.goods_id;
            vo.name = info.name;
            vo.star = info.star;
            vo.stren_num = info.stren_num;
            vo.loadBasic();
            vo.initProperties();
            return vo;
        }

        public void InitData()
        {
            foreach (VIPVO vo in ConfigDataManager.Instance.LoadFileToList<VIPVO>("vip.txt"))
            {
                // Rows with the same level overwrite each other; the dictionary is not cleared
                // first.
                VIPDic[vo.level] = vo;
            }
        }
    }
}
