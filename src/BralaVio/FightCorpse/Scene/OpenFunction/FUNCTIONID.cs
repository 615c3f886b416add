using ProtoBuf;

//功能开放表（独立）表数据
namespace BralaVio.FightCorpse.Scene.OpenFunction
{
	/// <summary>
	/// FUNCTIONID
	/// </summary>
	public class FUNCTIONID
	{
		/// <summary>
		/// Function ids used as keys of the function lock table from functionlock.txt. They are
		/// also passed to HomeInfoWindow.OpenNewFunction.
		/// </summary>
		public const int WEAPON_PART = 1;//装备
		public const int EQUIP_POLISH = 2;//抛光
		public const int WORLD_MAP = 3;//全球联赛
		public const int BET_MARKET = 4;//竞猜
		public const int SKILL = 5;//技能
		public const int UPPOWER = 6;//异能
		public const int FRIEND = 7;//好友
		public const int MATERIAL = 8;//材料
		public const int TASK = 9;//任务
		public const int MAIL = 10;//邮件
		public const int DIALY_CHECK = 11;//签到
		public const int ARENA = 12;//竞技场
		public const int CHALLENG = 13;//精英
		public const int SHOP = 14;//商店
		public const int PAY = 15; //充值
		public const int BAG = 16; //背包
		public const int STREN = 17; //强化
		public const int S_FUBEN = 18; //精英副本
	}
}
