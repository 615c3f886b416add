using System;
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
            throw new NotImplementedException("equipment and HUD");
        }

        public bool CanStren()
        {
            throw new NotImplementedException("equipment and HUD");
        }

        public bool isEquip()
        {
            return basic.isEquip();
        }
    }
}
