using System;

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
            throw new NotImplementedException("home scene");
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
