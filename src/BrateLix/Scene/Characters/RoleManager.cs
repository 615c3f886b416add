using BrateLix.Scene.VO.Player;

namespace BrateLix.Scene.Characters
{
    public class RoleManager
    {
        private static readonly RoleManager _instance = new RoleManager();

        public static RoleManager Instance
        {
            get
            {
                return _instance;
            }
        }

        public PlayerBaseVo roleBaseInfo = new PlayerBaseVo();

        public void ResetPlayerData()
        {
            roleBaseInfo.hp = roleBaseInfo.maxHp;
        }
    }
}
