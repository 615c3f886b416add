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
            throw new NotImplementedException("home scene");
        }

        public bool ChecFriendNotice()
        {
            throw new NotImplementedException("home scene");
        }

        public bool CheckPlayerLevelUpNotice()
        {
            throw new NotImplementedException("home scene");
        }
    }
}
