/*
 * Equipment data. initProperties first copies stored goods info found by id, then loads the basic
 * goods by basicId and defaults modelId to basicId. It then derives attack, hit and crit from the
 * basic values, scaled by star and strengthen count.
 */
using BrateLix.Scene.BackPack;
using BrateLix.Scene.VO.BackPack;

namespace BralaVio.FightCorpse.VO.Equip
{
    public class EquipVO
    {
        public int id;
        public int basicId;
        public string name;
        public GoodsBasic basic;
        public int location;
        public int level;
        public int star;
        public int stren_num;
        public int num;
        public int sex;
        public int gunBodyId;
        public string modelId;
        public int attack;
        public int hit;
        public int crit;
        public int att_distan;
        public int weapon_speed;
        public int bullet_num;
        public int buttstockId;
        public int finderAdapterId;
        public int saggingId;
        public int cartridgeId;
        public int mufflerId;
        public int guardTimberId;

        public void loadBasic()
        {
            basic = GoodsListManage.Instance.getBasicGood(basicId);
        }

        public void initProperties()
        {
            // When id has no goods info, the preset basicId, star and other fields are kept.
            GoodsInfo info = GoodsListManage.Instance.getGoodsInfo(id);
            if (info != null)
            {
                basicId = info.goods_id;
                star = info.star;
                level = info.level;
                stren_num = info.stren_num;
                num = info.num;
                location = info.location;
            }
            loadBasic();
            if (basic == null)
            {
                // Unknown basic goods leave modelId and every derived stat unchanged.
                return;
            }
            if (modelId == null)
            {
                modelId = basicId.ToString();
            }
            // each star and each strengthen level adds a tenth of the basic values
            int rate = 10 + star + stren_num;
            // Integer division rounds down: basic attack 55 with star 2 and stren_num 1 gives
            // 55*13/10 = 71.
            attack = basic.attack * rate / 10;
            hit = basic.hit * rate / 10;
            crit = basic.crit * rate / 10;
            // Range, speed and bullet count are copied without scaling.
            att_distan = basic.att_distan;
            weapon_speed = basic.weapon_speed;
            bullet_num = basic.bullet_num;
        }

        public bool CanStren()
        {
            // False until basic has been loaded.
            return basic != null && basic.stren_gold > 0;
        }

        public bool isEquip()
        {
            // basic must already be loaded through loadBasic or initProperties.
            return basic.isEquip();
        }
    }
}
