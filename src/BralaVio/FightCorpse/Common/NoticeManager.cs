/*
 * Answers the notice checks: whether any bag item can be strengthened, any skill upgraded, any
 * task is finished or any mail unclaimed, and whether the player can level up with an exp item.
 * Each check reads the local database through a new BaseModle or TaskModel, so every result
 * reflects the stored state at the time of the call.
 */
using System;
using LitJson;
using BrateLix.Local;
using BrateLix.Scene.BackPack;
using BrateLix.Scene.Skill;
using BrateLix.Scene.VO.Skill;
using BralaVio.FightCorpse.VO.Equip;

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
            // Stops at the first item that can be strengthened; an empty bag gives false.
            foreach (int id in GoodsListManage.Instance.GoodsList.Keys)
            {
                if (CheckEquipUpGrade(id))
                {
                    return true;
                }
            }
            return false;
        }

        public bool CheckEquipUpGrade(int goodsId)
        {
            // Only the id is set here; basic and level are read after initProperties, and goods
            // with no basic data or that are not equipment are skipped.
            EquipVO vo = new EquipVO();
            vo.id = goodsId;
            vo.initProperties();
            if (vo.basic == null || !vo.basic.isEquip())
            {
                return false;
            }
            BaseModle m = new BaseModle();
            // Uses the same gold rule as the strengthen button in StrengthenWindow.
            return EquipManager.Instance.CanStrenWithGold(vo, m.intval(m.PLAYER_INFO["gold"]));
        }

        public bool CheckSkillUpGrade()
        {
            BaseModle m = new BaseModle();
            JsonData skills = m.M("skill");
            int gold = m.intval(m.PLAYER_INFO["gold"]);
            for (int i = 0; i < skills.Count; i++)
            {
                // An unknown skill id gives null, which the check below skips.
                SkillVo vo = SkillManager.Instance.GetSkillVOByTypeId(m.intval(skills[i]["skill_id"]));
                int level = m.intval(skills[i]["level"]);
                // A skill qualifies when it is upgradable (upgrade_gold above 0), is below the
                // player's level and is affordable at upgrade_gold times its current level: 50
                // gold per level at level 3 needs 150 gold.
                if (vo != null && vo.upgrade_gold > 0 && level < m.intval(m.PLAYER_INFO["level"]) && gold >= vo.upgrade_gold * level)
                {
                    return true;
                }
            }
            return false;
        }

        public bool CheckTaskNotice()
        {
            TaskModel m = new TaskModel();
            JsonData cond = new JsonData();
            // A single player_task row in the TASK_FINISH state turns the notice on.
            cond["state"] = m.C("TASK_FINISH");
            return m.M("player_task").where(cond).find() != null;
        }

        public bool CheckMailNotice()
        {
            BaseModle m = new BaseModle();
            JsonData cond = new JsonData();
            // Status 0 marks an unclaimed mail, the same filter MailWindow lists.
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
                && GoodsListManage.Instance.GoodsNumByGoodsId(m.intval(m.C("GOODS_EXP"))) > 0;
        }
    }
}
