using System;
using UnityEngine;
using BralaVio.FightCorpse.VO.Equip;

namespace BralaVio.FightCorpse.Utils
{
    public static class EquipUtils
    {
        public static void ShowGoodsTipsByGoodsId(int goodsId)
        {
            throw new NotImplementedException("equipment and HUD");
        }

        public static void ShowStar(Transform trans, EquipVO vo)
        {
            throw new NotImplementedException("equipment and HUD");
        }

        public static void ShowStar(Transform trans, int star)
        {
            throw new NotImplementedException("equipment and HUD");
        }

        public static EquipVO CalculateEquipProperties(int goodsId, int star)
        {
            throw new NotImplementedException("equipment and HUD");
        }

        public static string MakeEquipPropertyValue(int value, bool isPercent)
        {
            throw new NotImplementedException("equipment and HUD");
        }
    }
}
