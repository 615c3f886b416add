using System;
using UnityEngine;
using BralaVio.FightCorpse.VO.Equip;

namespace BralaVio.FightCorpse.Utils
{
    public static class WeaponUtils
    {
        public static void GetWeaponByVO(EquipVO vo, Transform parent)
        {
            throw new NotImplementedException("equipment and HUD");
        }
    }
}
