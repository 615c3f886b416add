/*
 * Singleton holding the player's base info; ResetPlayerData copies it from PLAYER_INFO and then
 * rebuilds the goods lists.
 */
using LitJson;
using BrateLix.Local;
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
            BaseModle m = new BaseModle();
            JsonData p = m.PLAYER_INFO;
            roleBaseInfo.career = m.intval(p["career"]);
            roleBaseInfo.level = m.intval(p["level"]);
            roleBaseInfo.vipLevel = m.intval(p["vip"]);
            roleBaseInfo.isVip = roleBaseInfo.vipLevel > 0;
            // hp is refilled to whatever maxHp already holds, since this method does not set
            // maxHp.
            roleBaseInfo.hp = roleBaseInfo.maxHp;
            BrateLix.Scene.BackPack.GoodsListManage.Instance.ResetGoodsList();
        }
    }
}
