/*
 * Tip panel for one equip: shows its icon, name, strengthen level, attack and stars, and shows the
 * strengthen button only for the strengthen tip type; a click on that button goes to
 * OnSelectItemDelegateEvent.
 */
using UnityEngine;
using BralaVio.FightCorpse.Utils;
using BralaVio.FightCorpse.VO.Equip;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class EquipInfoPanel : MonoBehaviour
    {
        public DelegateEvent OnSelectItemDelegateEvent;
        public UITexture icon;
        public UILabel labName;
        public UILabel labQiangHua;
        public UILabel labAttack;
        public GameObject btnStrengthen;

        void Awake()
        {
            UIEventListener.Get(btnStrengthen).onClick = OnClickStren;
        }

        public void ShowTipMsg(EquipVO vo, int type)
        {
            // the row's vo was made when the list opened; read its current level and values
            vo.initProperties();
            icon.mainTexture = vo.basic.goodsIcon();
            labName.text = vo.basic.goods_name;
            labQiangHua.text = "+" + vo.level;
            labAttack.text = vo.attack.ToString();
            EquipUtils.ShowStar(transform, vo);
            // Any other type hides the button.
            btnStrengthen.SetActive(type == WeaponTip.TYPE_FOR_STREN);
        }

        private void OnClickStren(GameObject go)
        {
            // Nothing happens when no handler is set.
            if (OnSelectItemDelegateEvent != null)
            {
                OnSelectItemDelegateEvent();
            }
        }
    }
}
