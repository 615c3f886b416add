/*
 * Handles the equipment upgrade command against the local goods table. It finds the row by id,
 * checks that it can still be upgraded, charges gold and raises the level by one. The reply
 * carries the changed row and the player data.
 */
using System.Collections.Generic;
using LitJson;
using BrateLix.Net.Command;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.VO.Equip;

namespace BrateLix.Local
{
    public class EquipModel : BaseModle
    {
        public override string HandleCMD(int cmd, BaseCommand data)
        {
            switch (cmd)
            {
                case 15062:
                    StrenEquip(((CCMD15062)data).id);
                    break;
            }
            // Commands that are not listed return the empty reply object.
            return BaseModle.HashtableToString(RETURN_DATA);
        }

        // 强化: costs gold and raises the goods' level by one, up to MAX_STRAN_LEVEL
        private void StrenEquip(int id)
        {
            JsonData cond = new JsonData();
            cond["id"] = id;
            JsonData goods = M("goods").where(cond).find();
            if (goods == null)
            {
                RETURN_DATA["error"] = L("GOODS_NOT_EXIST");
                return;
            }
            EquipVO vo = new EquipVO();
            vo.basicId = intval(goods["goods_id"]);
            vo.level = intval(goods["level"]);
            vo.loadBasic();
            // Failing CanStren and reaching the level cap both report the same error text.
            if (!vo.CanStren() || vo.level >= EquipManager.MAX_STRAN_LEVEL)
            {
                RETURN_DATA["error"] = L("REACH_MAX_STRAN_LEVEL");
                return;
            }
            // CostPlayerGold saves the player table itself; the goods level is written only after
            // the charge succeeds.
            if (!CostPlayerGold(EquipManager.Instance.GetStrenCost(vo)))
            {
                RETURN_DATA["error"] = L("GOLD_NOT_ENOUGH");
                return;
            }
            goods["level"] = vo.level + 1;
            M("goods").Save();
            RETURN_DATA["goods"] = getPlayerGoodsList(new List<int> { id });
            // The player key makes MakeReply reset the role manager's player data so the new gold
            // shows.
            SendPlayerInfo();
        }
    }
}
