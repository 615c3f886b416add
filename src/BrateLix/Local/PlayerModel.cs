/*
 * Handles player commands locally: HandleCMD switches on the command code, casts the payload to
 * its matching CCMD type, changes player, daily-check or mail data through M(...) and fills
 * RETURN_DATA, which it returns as a string. DialyCheck and GetMailAward both end in GiveAward.
 * GiveAward either adds to a player counter or calls give_goods, then records the award in
 * RETURN_DATA and resends player info. A code with no case changes nothing and returns RETURN_DATA
 * as it stands.
 */
using System;
using LitJson;
using BrateLix.Net.Command;
using BrateLix.Scene.DialyCheck;
using BralaVio.FightCorpse.Common;

namespace BrateLix.Local
{
    public class PlayerModel : BaseModle
    {
        public override string HandleCMD(int cmd, BaseCommand data)
        {
            switch (cmd)
            {
                case 30001:
                    // Appends with a '|' separator, so an existing step "a" and a new step "b"
                    // give "a|b"; with no step key yet, the new step is stored alone.
                    PLAYER_INFO["step"] = (PLAYER_INFO.ContainsKey("step") ? PLAYER_INFO["step"] + "|" : "") + ((CCMD30001)data).step;
                    M("player").Save();
                    break;
                case 30018:
                    PLAYER_INFO["career"] = ((CCMD30018)data).career;
                    M("player").Save();
                    SendPlayerInfo();
                    break;
                case 59001:
                    RETURN_DATA["left_times"] = intval(C("CHALLENGE_TIMES"));
                    RETURN_DATA["total_times"] = intval(C("CHALLENGE_TIMES"));
                    RETURN_DATA["last_time"] = 0;
                    break;
                case 61000:
                    DialyCheck(((CCMD61000)data).id);
                    break;
                case 61001:
                    GetMailAward(((CCMD61001)data).id);
                    break;
            }
            return BaseModle.HashtableToString(RETURN_DATA);
        }

        private void DialyCheck(int id)
        {
            JsonData row = new JsonData();
            row["date"] = DateTime.Now.ToString("yyyy-MM-dd");
            DialyCheckVO vo = DialyCheckManager.Instance.dialyCheckList.Find(v => v.id == id);
            // One claim per calendar day: any player_dialy row with today's date blocks a second
            // claim whatever its id, and an id missing from dialyCheckList gets the same error
            // text.
            if (M("player_dialy").where(row).find() != null || vo == null)
            {
                RETURN_DATA["error"] = L("VIP_DIALYCHECKED");
                return;
            }
            // The id is added to row only after the lookup, so the query above matches on the date
            // alone.
            row["id"] = id;
            M("player_dialy").Add(row);
            M("player_dialy").Save();
            GiveAward(vo.goods, 0, vo.num);
        }

        private void GetMailAward(int id)
        {
            JsonData cond = new JsonData();
            cond["id"] = id;
            cond["status"] = 0;
            JsonData mail = M("mail").where(cond).find();
            if (mail == null)
            {
                return;
            }
            mail["status"] = 1;
            // The award reads goods|num or goods|star|num, so "5|2" gives 2 of goods 5 at star 0
            // and "5|1|3" gives 3 at star 1; a single field pays nothing, yet the mail is still
            // marked claimed and saved.
            string[] award = explode("|", mail["award"]);
            if (award.Length == 2)
            {
                GiveAward(intval(award[0]), 0, intval(award[1]));
            }
            else if (award.Length > 2)
            {
                GiveAward(intval(award[0]), intval(award[1]), intval(award[2]));
            }
            M("mail").Save();
        }

        private void GiveAward(int goodsId, int star, int num)
        {
            // The ids are compared as strings, so goodsId must match the C(...) text exactly; the
            // first match wins, and any other id goes to the backpack through give_goods.
            string key = goodsId.ToString() == C("GOODS_GOLD") ? "gold" : goodsId.ToString() == C("GOODS_CASH") ? "cash"
                : goodsId.ToString() == C("GOODS_POWER") ? "energy" : goodsId.ToString() == C("GOODS_LOVE") ? "love" : null;
            if (key != null)
            {
                PLAYER_INFO[key] = intval(PLAYER_INFO[key]) + num;
                M("player").Save();
            }
            else
            {
                give_goods(goodsId + "|" + star, C("IN_BACKPACK"), num);
            }
            JsonData got = new JsonData();
            got["goods_id"] = goodsId;
            got["num"] = num;
            // A fresh list replaces any earlier gotGoods, so the reply lists only this award.
            RETURN_DATA["gotGoods"] = new JsonData();
            RETURN_DATA["gotGoods"].Add(got);
            SendPlayerInfo();
        }
    }
}
