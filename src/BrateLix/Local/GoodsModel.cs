/*
 * Handles two goods commands: fitting a part into a weapon slot, and equipping an item. Both
 * change fields on rows in the cached goods table, save it and return the changed rows. An unknown
 * id leaves everything unchanged.
 */
using System.Collections.Generic;
using LitJson;
using BrateLix.Local.DB;
using BrateLix.Net.Command;

namespace BrateLix.Local
{
    public class GoodsModel : BaseModle
    {
        public override string HandleCMD(int cmd, BaseCommand data)
        {
            switch (cmd)
            {
                case 15301:
                    OnPartWeapon((CCMD15301)data);
                    break;
                case 15030:
                    EquipGoods((CCMD15030)data);
                    break;
            }
            return BaseModle.HashtableToString(RETURN_DATA);
        }

        private JsonData GetGoods(int id)
        {
            JsonData cond = new JsonData();
            cond["id"] = id;
            return M("goods").where(cond).find();
        }

        public void OnPartWeapon(CCMD15301 data)
        {
            JsonData weapon = GetGoods(data.gid);
            JsonData part = GetGoods(data.pid);
            if (weapon == null || part == null)
            {
                return;
            }
            // The slot key is built from hole_num, so hole_num 2 writes weapon["part_2"] = pid.
            weapon["part_" + data.hole_num] = data.pid;
            part["location"] = C("IN_PART");
            M("goods").Save();
            RETURN_DATA["goods"] = getPlayerGoodsList(new List<int> { data.gid, data.pid });
        }

        public void EquipGoods(CCMD15030 data)
        {
            // Set first so the reply carries oldId 0 even when the goods id is unknown.
            RETURN_DATA["oldId"] = 0;
            JsonData goods = GetGoods(data.gid);
            if (goods == null)
            {
                return;
            }
            JsonData cond = new JsonData();
            cond["type"] = goods["type"];
            cond["location"] = C("IN_EQUIP");
            // Every equipped row of the same type goes back to the backpack, including the item
            // itself if it is already equipped. oldId ends up holding the id of the last such row.
            MData old = M("goods").where(cond);
            for (int i = 0; i < old.Count; i++)
            {
                old[i]["location"] = C("IN_BACKPACK");
                RETURN_DATA["oldId"] = old[i]["id"];
            }
            goods["location"] = C("IN_EQUIP");
            M("goods").Save();
            // With no previous item, oldId is 0, which matches no row, so only the new item is
            // returned.
            RETURN_DATA["goods"] = getPlayerGoodsList(new List<int> { data.gid, intval(RETURN_DATA["oldId"]) });
        }
    }
}
