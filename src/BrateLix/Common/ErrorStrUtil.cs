namespace BrateLix.Common
{
    public class ErrorStrUtil
    {
        /// <summary>
        /// Task result codes are mixed hex and decimal. 0x65 is 101, and the covered ranges are
        /// 100–119 and 200–212. Codes below 100 return empty, as do unlisted codes and 0x66 (102).
        /// </summary>
        public static string getTaskStr(int index)
        {
            if (index < 100)
            {
                return string.Empty;
            }
            string str = string.Empty;
            switch (index)
            {
                case 100:
                    return "成功";

                case 0x65:
                    return "没有这个任务，不能接！";

                case 0x66:
                    return string.Empty;

                case 0x67:
                    return "您的等级不足，不能接！";

                case 0x68:
                    return "您的部落不符合，不能接！";

                case 0x69:
                    return "您的职业不符合，不能接！";

                case 0x6a:
                    return "前置任务未完成，不能接！";

                case 0x6b:
                    return "不能重复接该任务！";

                case 0x6c:
                    return "循环次数不对";

                case 0x6d:
                    return "您还没有加入氏族，不能接！";

                case 110:
                    return "兑换物品数量不足！";

                case 0x6f:
                    return "您的任务手续费不足，不能接！";

                case 0x70:
                    return "您的背包空间不足，不能接!";

                case 0x71:
                    return "超时";

                case 0x72:
                    return "已经有运镖任务";

                case 0x73:
                    return "今天接镖次数达到上限";

                case 0x74:
                    return "进入副本失败!不能接";

                case 0x75:
                    return "今天已经运完氏族镖，不能接";

                case 0x76:
                    return "您不是族长或者长老，不能接";

                case 0x77:
                    return "氏族运镖押金不足，不能接";

                case 200:
                    return "战场状态不能氏族运镖";

                case 0xc9:
                    return "任务未完成";

                case 0xca:
                    return "背包空间不足！不能完成";

                case 0xcb:
                    return "没有加入氏族，不能完成";

                case 0xcc:
                    return "任务押金不足！不能完成";

                case 0xcd:
                    return "完成失败";

                case 0xce:
                    return "答题状态不能接镖";

                case 0xcf:
                    return "运镖状态不能跑商";

                case 0xd0:
                    return "当天跑商次数已满";

                case 0xd1:
                    return "运镖（跑商）场景不符合，不能接";

                case 210:
                    return "运镖时间过短，请稍候再提交任务";

                case 0xd3:
                    return "跑商没有相应的商牌";

                case 0xd4:
                    return "你没有结婚，不能接该任务";
            }
            return str;
        }

        /// <summary>
        /// Teleport refusal codes are in three groups: 11–16, 21–22 (0x15–0x16) and 31–36
        /// (0x1f–0x24). Codes below 11 and any unlisted code return empty.
        /// </summary>
        public static string getTransmitStr(int index)
        {
            if (index < 11)
            {
                return string.Empty;
            }
            string str = string.Empty;
            switch (index)
            {
                case 11:
                    return "死亡状态不能传送";

                case 12:
                    return "蓝名状态不能传送";

                case 13:
                    return "战斗状态不能传送";

                case 14:
                    return "打坐状态不能传送";

                case 15:
                    return "凝神修炼状态不能传送";

                case 0x10:
                    return "挖矿状态不能传送";

                case 0x15:
                    return "红名（罪恶值>=450）状态不能传送";

                case 0x16:
                    return "运镖(跑商)状态不能传送";

                case 0x1f:
                    return "副本不能传送";

                case 0x20:
                    return "氏族领地不能传送";

                case 0x21:
                    return "竞技场不能传送";

                case 0x22:
                    return "封神台不能传送";

                case 0x23:
                    return "秘境不能传送";

                case 0x24:
                    return "神岛不能传送";
            }
            return str;
        }
    }
}
