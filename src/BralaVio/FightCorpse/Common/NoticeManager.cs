using System;
using LitJson;
using BrateLix.Local;

namespace BralaVio.FightCorpse.Common
{
    public class NoticeManager
    {
        private static readonly NoticeManager _instance = new NoticeManager();

        public static NoticeManager Instance
        {
            get
            {
                return _instance;
            }
        }

        public bool CheckEquipUpGrade()
        {
            throw new NotImplementedException("equipment and HUD");
        }

        public bool CheckEquipUpGrade(int goodsId)
        {
            throw new NotImplementedException("equipment and HUD");
        }

        public bool CheckSkillUpGrade()
        {
            throw new NotImplementedException("equipment and HUD");
        }

        public bool CheckTaskNotice()
        {
            TaskModel m = new TaskModel();
            JsonData cond = new JsonData();
            cond["state"] = m.C("TASK_FINISH");
            return m.M("player_task").where(cond).find() != null;
        }

        public bool CheckMailNotice()
        {
            BaseModle m = new BaseModle();
            JsonData cond = new JsonData();
            cond["status"] = 0;
            return m.M("mail").where(cond).find() != null;
        }

        public bool ChecFriendNotice()
        {
            // The local server keeps no friend table, so there is never a friend request.
            return false;
        }

        public bool CheckPlayerLevelUpNotice()
        {
            // Below the level cap with an exp item (the server's GOODS_EXP) for UseDaoJuWin.
            BaseModle m = new BaseModle();
            return m.intval(m.PLAYER_INFO["level"]) < m.intval(m.C("MAX_LEVEL"))
                && BrateLix.Scene.BackPack.GoodsListManage.Instance.GoodsNumByGoodsId(m.intval(m.C("GOODS_EXP"))) > 0;
        }
    }
}
