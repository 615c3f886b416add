/*
 * Strengthens one equip: ShowEquipInfo fills the view, and the button checks the level cap and the
 * gold locally before sending command 15062 with the equip id. A reply with that command reloads
 * the equip and redraws it. The listener is added in OnStart and removed in OnClose, so replies
 * reach only an open window.
 */
using UnityEngine;
using BrateLix.HUD.Windows;
using BrateLix.Local;
using BrateLix.Net;
using BrateLix.Net.Command;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.Utils;
using BralaVio.FightCorpse.VO.Equip;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class StrengthenWindow : BaseWindow
    {
        public int fromType;
        public UITexture icon;
        public UILabel labName;
        public UILabel labLevel;
        public UILabel labAttack;
        public UILabel labCost;
        public GameObject btnStren;

        private EquipVO equipVO;

        public override void OnAwake()
        {
            UIEventListener.Get(btnStren).onClick = OnStren;
            base.OnAwake();
        }

        public override void OnStart()
        {
            base.OnStart();
            // Subscribed here and removed in OnClose.
            NetManager.Instance.OnReceiveServerData += OnReceiveServerData;
        }

        public void ShowEquipInfo(EquipVO vo)
        {
            equipVO = vo;
            icon.mainTexture = vo.basic.goodsIcon();
            labName.text = vo.basic.goods_name;
            labLevel.text = "+" + vo.level;
            labAttack.text = vo.attack.ToString();
            // At the cap the cost label is empty; below it, stren_gold 100 at level 2 shows 300.
            labCost.text = vo.level < EquipManager.MAX_STRAN_LEVEL ? EquipManager.Instance.GetStrenCost(vo).ToString() : string.Empty;
            EquipUtils.ShowStar(transform, vo);
        }

        private void OnStren(GameObject go)
        {
            BaseModle m = new BaseModle();
            // The cap is checked first so a maxed equip gets the max-level message and not the
            // gold one, even though CanStrenWithGold also checks the cap.
            if (equipVO.level >= EquipManager.MAX_STRAN_LEVEL)
            {
                AlertMessageTip(LanguageManager.Instance.GetValueByKey("REACH_MAX_STRAN_LEVEL"));
            }
            else if (!EquipManager.Instance.CanStrenWithGold(equipVO, m.intval(m.PLAYER_INFO["gold"])))
            {
                AlertMessageTip(LanguageManager.Instance.GetValueByKey("GOLD_NOT_ENOUGH"));
            }
            else
            {
                // Only the equip id is sent; the new level is read back from storage when the
                // reply arrives.
                CCMD15062 cmd = new CCMD15062();
                cmd.id = equipVO.id;
                SendDataToServer(15062, cmd);
            }
        }

        private void OnReceiveServerData(int cmd, BaseCommand data)
        {
            // Every other command from the net manager is ignored.
            if (cmd == 15062)
            {
                // Reloads the level and stats from storage before redrawing, since ShowEquipInfo
                // only displays them.
                equipVO.initProperties();
                ShowEquipInfo(equipVO);
            }
        }

        public override void OnClose(GameObject button)
        {
            // Unsubscribes before closing so a closed window no longer handles replies.
            NetManager.Instance.OnReceiveServerData -= OnReceiveServerData;
            base.OnClose(button);
        }
    }
}
