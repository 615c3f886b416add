using System;
using UnityEngine;
using BralaVio.FightCorpse.VO.Equip;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class EquipInfoPanel : MonoBehaviour
    {
        public DelegateEvent OnSelectItemDelegateEvent;

        public void ShowTipMsg(EquipVO vo, int type)
        {
            throw new NotImplementedException("equipment and HUD");
        }
    }
}
