/*
 * Handles task and event commands for the local game model by reading and writing tables reached
 * through M("..."), putting results into RETURN_DATA and sending that back serialized from
 * HandleCMD. Each task is a row in "player_task", and its state is compared with the
 * C("TASK_READ"), C("TASK_NEW"), C("TASK_FINISH") and C("TASK_AWARD") constants. InitTask adds the
 * tasks that have no prerequisite. ResetTask drops expired daily rows, adds the daily tasks again,
 * unlocks follow-up tasks and then lets CheckTaskBefore finish tasks whose goal the goods, skill
 * or map tables already meet. Award claims for tasks and events first check backpack room through
 * AwardFits, then grant cash, exp, gold or goods and save the player table. CountLoginDay keeps a
 * login streak in "player_loginday".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using LitJson;
using BrateLix.Net.Command;
using BrateLix.Scene.Task;
using BrateLix.Local.DB;
using BrateLix.Scene.VO.BackPack;
using BrateLix.Scene.BackPack;

namespace BrateLix.Local
{
    public class TaskModel : BaseModle
    {
        #region 重载

        public TaskModel()
        {
        }

        #endregion

        #region 任务处理

        /// <summary>
        /// 解析处理
        /// </summary>
        /// <param name="cmd"></param>
        /// <param name="data"></param>
        public override string HandleCMD(int cmd, BaseCommand data)
        {
            // Unknown command ids change nothing and return whatever RETURN_DATA already holds;
            // 15607 returns the player's event rows.
            switch (cmd)
            {
                case 15607:
                    RETURN_DATA["huodong"] = GetAllHuoDongInfo();
                    break;
                // The same command covers both kinds of claim: type 0 claims a finished task's
                // award and any other type claims an event award. In both cases task_id is the row
                // id, not the definition id.
                case 15608:
                    CCMD15608 CMD15608 = (CCMD15608)data;
                    if (CMD15608.type == 0)
                    {
                        GetTaskAward(CMD15608);
                    }
                    else
                    {
                        GetHuoDongAward(CMD15608);
                    }
                    break;
                // Marks the listed player_task rows as read.
                case 15609:			//已读
                    CCMD15609 CMD15609 = (CCMD15609)data;
                    ReadTask(CMD15609);
                    break;
            }
            // Every field the handlers set, such as error, goods, gotGoods, task or huodong, goes
            // back to the caller in this one serialized table.
            return BaseModle.HashtableToString(RETURN_DATA);
        }

        /// <summary>
        /// 初始化任务
        /// </summary>
        public void InitTask()
        {
            // Adds one player_task row for each task definition whose beforetask is 0, meaning it
            // has no prerequisite. Follow-up tasks are added later by ResetTask.
            Dictionary<int, TaskVO> dic = TaskManager.Instance.TaskDic;
            List<TaskVO> newTaskList = new List<TaskVO>();

            foreach (TaskVO task in dic.Values)
            {
                if (task.beforetask == 0)
                {
                    newTaskList.Add(task);
                }
            }

            // Formats the current day with the time fixed at 00:00:01 and parses it back, which
            // gives today's first second as a DateTime.
            string yesToday = String.Format("{0:yyyy-MM-dd 00:00:01}", DateTime.Now);
            DateTime st = DateTime.ParseExact(yesToday, "yyyy-MM-dd HH:mm:ss", DateTimeFormatInfo.CurrentInfo, System.Globalization.DateTimeStyles.AllowInnerWhite);
            // ResetTask removes rows whose end_time is earlier than its own midnight timestamp, so
            // a daily row stamped with today's first second stays for the rest of the day.
            long end_time = time(st);

            foreach (TaskVO task in newTaskList)
            {
                JsonData t = MakeNewTask(task);
                // Type 1 tasks get the expiry stamp and start as read, and every other task starts
                // as TASK_NEW. State is sometimes stored raw and sometimes through intval, but
                // every read of state in this class goes through intval.
                if (task.type == 1)
                {
                    t["end_time"] = end_time;
                    t["state"] = intval(C("TASK_READ"));
                }
                else
                {
                    t["state"] = C("TASK_NEW");
                }
                t["num"] = 0;
                M("player_task").AddData(t);
            }

            // Rows are added one by one and saved once at the end.
            M("player_task").Save();
        }

        /// <summary>
        /// 获取所有的任务列表
        /// </summary>
        /// <returns></returns>
        public JsonData GetAllTaskInfo()
        {
            // Lists the tasks with no extra row put in front.
            return GetAllTaskInfo(null);
        }
        public MData GetAllTaskInfo(JsonData taskInfo)
        {
            // ResetTask runs first, so expired dailies are swapped for fresh ones and newly
            // unlocked tasks appear in the list.
            ResetTask();
            MData taskData = new MData();
            if (taskInfo != null)
            {
                // GetTaskAward passes in the row it just claimed. That row is now TASK_AWARD and
                // the filter below would otherwise leave it out of the reply.
                taskData.AddData(taskInfo);
            }
            MData taskPlayer = M("player_task");
            for (int i = 0; i < taskPlayer.Count; i++)
            {
                JsonData task = taskPlayer[i];
                // Rows whose award has already been taken are left out.
                if (intval(task["state"]) != intval(C("TASK_AWARD")))
                {
                    taskData.AddData(taskPlayer[i]);
                }
            }
            return taskData;
        }

        /// <summary>
        /// 返回需要添加的任务信息
        /// </summary>
        /// <param name="task"></param>
        /// <returns></returns>
        private JsonData MakeNewTask(TaskVO task)
        {
            // Builds a row with a fresh auto id, state TASK_READ and counters at 0. Callers then
            // overwrite state and, for daily tasks, end_time.
            JsonData t = new JsonData();

            t["id"] = GetAutoId("player_task");
            t["player_id"] = PLAYER_ID;
            t["task_id"] = task.task_id;
            t["end_time"] = 0;
            t["state"] = intval(C("TASK_READ"));
            t["num"] = 0;
            t["total_num"] = 0;
            // The definition's condition is split on '|'. The first field becomes op, and for most
            // ops the second field becomes the goal total_num, kept as a string. For example
            // "guanka|5" gives op "guanka" and total_num "5".
            string[] conditions = explode("|", task.condition);
            t["op"] = conditions[0];
            switch (conditions[0])
            {
                case "guanka":
                    t["total_num"] = conditions[1];
                    break;
                case "qianghua":
                    t["total_num"] = conditions[1];
                    break;
                case "jineng":
                    t["total_num"] = conditions[1];
                    break;
                case "chouka":
                    t["total_num"] = conditions[1];
                    break;
                case "youqingzhi":
                    t["total_num"] = conditions[1];
                    break;
                case "jingjichang":
                    t["total_num"] = conditions[1];
                    break;
                case "wuxiantiaozhan":
                    t["total_num"] = conditions[1];
                    break;
                case "damo":
                    t["total_num"] = conditions[1];
                    break;
                case "nenglitisheng":
                    t["total_num"] = conditions[1];
                    break;
                case "haoyouzhandou":
                    t["total_num"] = conditions[1];
                    break;
                case "jingjichangliansheng"://竞技场连胜
                    t["total_num"] = conditions[1];
                    break;
                case "hecheng"://合成
                    t["total_num"] = conditions[1];
                    break;
                case "shangchenggoumai"://商城购买
                    t["total_num"] = conditions[1];
                    break;
                case "rongyuduihuan"://荣誉兑换
                    t["total_num"] = conditions[1];
                    break;
                case "jinengdengji"://技能等级
                    t["total_num"] = conditions[1];
                    break;
                case "wanmeitongguan":
                    t["total_num"] = conditions[1];
                    break;
                // The goal is fixed at "1", whatever fields follow.
                case "wanchengquyu":
                    t["total_num"] = "1";
                    break;
                case "shilianchou":
                    t["total_num"] = conditions[1];
                    break;
                // For goods the goal is the sixth field, the same one CheckTaskBefore compares the
                // matching goods count with.
                case "goods":
                    t["total_num"] = conditions[5];
                    break;
                case "haoyourenshu":
                    t["total_num"] = conditions[1];
                    break;
                case "qianghuadengji":
                    t["total_num"] = conditions[1];
                    break;
                case "zhuangbeifenjie":
                    t["total_num"] = conditions[1];
                    break;
                // The goal is the third field when there is one. Otherwise the task id is logged
                // and the goal is left at 0.
                case "kill":
                    if (conditions.Length > 2)
                    {
                        t["total_num"] = conditions[2];
                    }
                    else
                    {
                        Debug.Log("task_id:" + task.task_id);
                        t["total_num"] = 0;
                    }
                    break;
                // Fixed goal of 1, stored as an integer here and not as a string.
                case "paiming":
                    t["total_num"] = 1;
                    break;
                case "damopinzhi":
                    t["total_num"] = "1";
                    break;

            }
            // Any op not listed above keeps total_num at 0. The raw award and condition strings
            // are copied into the row.
            t["award"] = task.award;
            t["condition"] = task.condition;
            return t;
        }

        /**
         * 刷新任务表
         * 
         */
        public void ResetTask()
        {
            // Today's midnight timestamp. A row expires when its end_time is positive and earlier
            // than this, and rows with end_time 0 never expire.
            long today = unix_time("{0:yyyy-MM-dd 00:00:00}", System.DateTime.Now);
            bool changed = false;
            bool isFinish = false;
            MData taskData = M("player_task");
            // Removes expired rows while looping. The i-- makes the next pass check the row that
            // moved into the freed slot: with [expired A, B], A is removed, i goes from 0 to -1
            // and back to 0, and B is checked.
            for (int i = 0; i < taskData.Count; i++)
            {
                JsonData t = taskData[i];
                long over_time = intval(t["end_time"]);
                if (over_time > 0 && over_time < today)
                {
                    ((IList)taskData).RemoveAt(i);
                    i--;
                    isFinish = true;
                    changed = true;
                }
            }

            Dictionary<int, TaskVO> dic = TaskManager.Instance.TaskDic;
            List<TaskVO> everydayTaskList = new List<TaskVO>();

            // Only when at least one row expired are all type 1 definitions added again, with
            // today's 00:00:01 expiry and the read state.
            if (isFinish)
            {
                foreach (TaskVO task in dic.Values)
                {
                    if (task.type == 1)//每天任务
                    {
                        everydayTaskList.Add(task);
                    }
                }
                long end_time = unix_time("{0:yyyy-MM-dd 00:00:01}", System.DateTime.Now);
                foreach (TaskVO task in everydayTaskList)
                {
                    JsonData t = MakeNewTask(task);
                    t["end_time"] = end_time;
                    t["state"] = intval(C("TASK_READ"));
                    M("player_task").AddData(t);
                    changed = true;
                }
            }

            // Collects the task_id of every row so that no definition is added twice.
            List<int> allTaskId = new List<int>();
            for (int i = 0; i < taskData.Count; i++)
            {
                JsonData t = taskData[i];
                array_push(allTaskId, intval(t["task_id"]));
            }
            List<int> overTaskList = new List<int>();
            // Rows whose state is past TASK_FINISH count as completed prerequisites.
            for (int i = 0; i < taskData.Count; i++)
            {
                JsonData t = taskData[i];
                if (intval(t["state"]) > intval(C("TASK_FINISH")))
                {
                    array_push(overTaskList, intval(t["task_id"]));
                }
            }

            // insert new normal task
            everydayTaskList.Clear();
            // A definition is added as TASK_NEW when the player does not have it yet and its
            // beforetask is one of the completed tasks.
            foreach (TaskVO task in dic.Values)
            {
                if (!allTaskId.Contains(task.task_id) && overTaskList.Contains(task.beforetask))
                {
                    everydayTaskList.Add(task);
                }
            }

            foreach (TaskVO task in everydayTaskList)
            {
                JsonData t = MakeNewTask(task);
                t["state"] = intval(C("TASK_NEW"));
                M("player_task").AddData(t);
                changed = true;
            }

            // When rows were removed or added, CheckTaskBefore may finish the new ones at once
            // from goods, skill or map data the player already has.
            if (changed)
            {
                CheckTaskBefore();
            }
        }

        /// <summary>
        /// 检查前置任务任务
        /// </summary>
        internal void CheckTaskBefore()
        {
            // Only rows still below TASK_FINISH are checked. The goal fields come from the task
            // definition, not from the row.
            MData TaskData = M("player_task");
            List<JsonData> unCompleteTasks = new List<JsonData>();
            for (int i = 0; i < TaskData.Count; i++)
            {
                JsonData t = TaskData[i];
                if (intval(t["state"]) < intval(C("TASK_FINISH")))
                {
                    unCompleteTasks.Add(t);
                }
            }

            bool changed = false;
            MData tmpData = null;
            foreach (JsonData task in unCompleteTasks)
            {
                TaskVO tvo = TaskManager.Instance.GetTaskVO(intval(task["task_id"]));
                string[] condition = explode("|", tvo.condition);
                JsonData _task = new JsonData();
                _task["state"] = task["state"];
                switch (condition[0])
                {
                    // Finishes when any owned goods row has quality at or above the second field.
                    case "damopinzhi":
                        tmpData = M("goods");
                        for (int j = 0; j < tmpData.Count; j++)
                        {
                            JsonData mTmp = tmpData[j];
                            if (intval(mTmp["quality"]) >= intval(condition[1]))
                            {
                                task["num"] = 1;
                                task["state"] = C("TASK_FINISH");
                                changed = true;
                                break;
                            }
                        }
                        break;
                    // Finishes when a skill whose acttype equals the second field has reached the
                    // level in the third field. For example "jinengdengji|3|10" needs an acttype 3
                    // skill at level 10 or higher.
                    case "jinengdengji":
                        // The same "skill" table that addPlayerSkill writes.
                        tmpData = M("skill");
                        for (int j = 0; j < tmpData.Count; j++)
                        {
                            JsonData mTmp = tmpData[j];
                            if (intval(mTmp["acttype"]) == intval(condition[1]))
                            {
                                if (intval(mTmp["level"]) >= intval(condition[2]))
                                {
                                    task["num"] = 1;
                                    task["state"] = C("TASK_FINISH");
                                    changed = true;
                                    break;
                                }
                            }
                        }
                        break;
                    case "wanmeitongguan":
                        // The second field names the city to match against player_map rows.
                        tmpData = M("player_map");
                        for (int j = 0; j < tmpData.Count; j++)
                        {
                            JsonData mTmp = tmpData[j];
                            if (intval(mTmp["city_id"]) == intval(condition[1]))
                            {
                                // Finishes once a map of the city has 3 stars on all three difficulties.
                                if (intval(mTmp["star_1"]) >= 3 && intval(mTmp["star_2"]) >= 3 && intval(mTmp["star_3"]) >= 3)
                                {
                                    task["num"] = 1;
                                    task["state"] = C("TASK_FINISH");
                                    changed = true;
                                    break;
                                }
                            }
                        }
                        break;
                    // Goods condition fields: [1] type, [2] subtype, [3] goods_id, [4] star, [5]
                    // required count. Type and subtype both set filter on type, subtype and star.
                    // Only type set filters on type and star. Otherwise the filter is goods_id and
                    // star.
                    case "goods":
                        JsonData where_data = new JsonData();
                        if (intval(condition[1]) > 0 && intval(condition[2]) > 0)
                        {
                            where_data["type"] = condition[1];
                            where_data["subtype"] = condition[2];
                            where_data["star"] = condition[4];
                        }
                        else if (intval(condition[1]) > 0 && intval(condition[2]) == 0)
                        {
                            where_data["type"] = condition[1];
                            where_data["star"] = condition[4];
                        }
                        else
                        {
                            where_data["goods_id"] = condition[3];
                            where_data["star"] = condition[4];
                        }
                        // A star of 0 clears the star filter, so goods of any star count.
                        if (intval(condition[4]) == 0)
                        {
                            where_data["star"] = null;
                        }
                        MData goodDatas = M("goods").where(where_data).select();
                        // The current count is written into num even when the goal is not met yet.
                        // For example "goods|2|0|0|3|5" counts type 2, star 3 goods and finishes
                        // at 5 or more.
                        task["num"] = goodDatas.Count;
                        if (goodDatas.Count >= intval(condition[5]))
                        {
                            task["state"] = C("TASK_FINISH");
                            changed = true;
                        }
                        break;
                    case "qianghuadengji":
                        // Finishes when a goods row with type equal to the third field and subtype
                        // equal to the fourth field has level at or above the second field, which
                        // MakeNewTask also uses as the goal.
                        tmpData = M("goods");
                        for (int j = 0; j < tmpData.Count; j++)
                        {
                            JsonData mTmp = tmpData[j];
                            if (intval(mTmp["type"]) == intval(condition[2]) && intval(mTmp["subtype"]) == intval(condition[3]) && intval(mTmp["level"]) >= intval(condition[1]))
                            {
                                task["num"] = 1;
                                task["state"] = C("TASK_FINISH");
                                changed = true;
                                break;
                            }
                        }
                        break;
                    // This op is not checked here, so its row stays as it is.
                    case "haoyourenshu":
                        break;
                }
            }

            // The table is saved only when at least one task was finished.
            if (changed)
            {
                M("player_task").Save();
            }
        }

        /// <summary>
        /// 阅读任务（变为已读状态）
        /// </summary>
        /// <param name="data"></param>
        public void ReadTask(CCMD15609 data)
        {
            // The ids are matched against the row's auto id, not its task_id. Matching rows become
            // read whatever their state was, and the table is always saved.
            List<int> task_ids = data.task_ids;
            MData taskData = M("player_task");
            for (int i = 0; i < taskData.Count; i++)
            {
                JsonData t = taskData[i];
                if (task_ids.Contains(intval(t["id"])))
                {
                    t["state"] = C("TASK_READ");
                }
            }

            M("player_task").Save();
        }

        /// <summary>
        /// 领取任务奖励
        /// </summary>
        /// <param name="data"></param>
        public void GetTaskAward(CCMD15608 data)
        {
            try
            {
                int id = data.task_id;//任务的主id
                MData gotGoods = new MData();
                JsonData _gotGood = null;
                JsonData condition = new JsonData();
                condition["id"] = id;
                condition["state"] = C("TASK_FINISH");
                // Only a row with this id that is in TASK_FINISH can be claimed. A missing row or
                // one in any other state does nothing and sets no error.
                JsonData task = M("player_task").where(condition).find();
                // AwardFits runs before anything is given, so a full backpack leaves the task and
                // the player unchanged.
                if (task != null && AwardFits(task["award"].ToString()))
                {
                    // 发放奖励
                    string[] awards = explode(",", task["award"]);
                    List<int> packIds = new List<int>();
                    foreach (string award in awards)
                    {
                        string[] a = explode("|", award);
                        if (a[0] == "cash") //zuan shi
                        {
                            PLAYER_INFO["cash"] = intval(PLAYER_INFO["cash"]) + intval(a[1]);
                            _gotGood = new JsonData();
                            _gotGood["goods_id"] = C("GOODS_CASH"); //zuan shi
                            _gotGood["num"] = a[1];
                            gotGoods.Add(_gotGood);
                        }
                        else if (a[0] == "exp")
                        {
                            int exp = intval(a[1]);

                            // Level and energy are recorded before the exp is added, so the client
                            // can compare them with the values written after CheckPlayerLevelUp.
                            RETURN_DATA["old_level"] = PLAYER_INFO["level"];
                            RETURN_DATA["old_energy"] = PLAYER_INFO["energy"];
                            PLAYER_INFO["exp"] = intval(PLAYER_INFO["exp"]) + exp;
                            _gotGood = new JsonData();
                            _gotGood["goods_id"] = C("GOODS_EXP");
                            _gotGood["num"] = a[1];

                            CheckPlayerLevelUp(PLAYER_INFO);

                            RETURN_DATA["new_level"] = PLAYER_LEVEL;
                            RETURN_DATA["new_energy"] = intval(PLAYER_INFO["energy"]) - PLAYER_RAND_NUM;
                        }
                        else if (a[0] == "gold")
                        {
                            PLAYER_INFO["gold"] = intval(PLAYER_INFO["gold"]) + intval(a[1]);
                            _gotGood = new JsonData();
                            _gotGood["goods_id"] = C("GOODS_GOLD"); //gold
                            _gotGood["num"] = a[1];
                            gotGoods.Add(_gotGood);
                        }
                        else if (a[0] == "goods")
                        {
                            string goods_id;
                            string star;
                            string num;

                            // Four fields carry a star, and the three-field form gives star "0".
                            if (a.Length == 4)
                            {
                                goods_id = a[1];
                                star = a[2];
                                num = a[3];
                            }
                            else
                            {
                                goods_id = a[1];
                                star = "0";
                                num = a[2];
                            }

                            _gotGood = new JsonData();
                            _gotGood["goods_id"] = goods_id;
                            _gotGood["num"] = num;
                            gotGoods.Add(_gotGood);
                            // give_goods takes "id|star". The id it returns is gathered so that
                            // the reply can include the updated goods rows.
                            int give = give_goods(goods_id + "|" + star, C("IN_BACKPACK"), intval(num), 0);
                            array_push(packIds, give);
                        }
                        // The row is marked rewarded, which takes it out of the pending list and
                        // stops a second claim.
                        task["state"] = C("TASK_AWARD");
                    }
                    RETURN_DATA["goods"] = getPlayerGoodsList(packIds);
                    RETURN_DATA["gotGoods"] = gotGoods;
                    // The claimed row is passed in so it shows up in the returned task list next
                    // to the rows still open.
                    RETURN_DATA["task"] = GetAllTaskInfo(task);
                    SendPlayerInfo();
                    // The player and task tables are saved only after every award entry has been
                    // applied.
                    M("player").Save();
                    M("player_task").Save();
                    TaskVO tvo = TaskManager.Instance.GetTaskVO(intval(task["task_id"]));
                    SaveLog("ACTION_TASK_GET_AWARD", "任务：" + tvo.title, gotGoods);
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged and not thrown again, so HandleCMD still returns whatever
                // RETURN_DATA holds at that point.
                Debug.Log(e.Message);
            }
        }

        /// <summary>
        /// Sets the backpack-full error, before anything is given, when a goods award has no room.
        /// </summary>
        private bool AwardFits(string award)
        {
            // Adds up the counts of goods entries that are not materials. The last field is the
            // count in both goods formats. For example "goods|101|3|2,gold|500" gives 2 if goods
            // 101 is found and is not a material. Cash, exp, gold and unknown goods ids add
            // nothing.
            int count = 0;
            foreach (string item in explode(",", award))
            {
                string[] a = explode("|", item);
                GoodsBasic info = a[0] == "goods" ? GoodsListManage.Instance.getBasicGood(intval(a[1])) : null;
                if (info != null && !CheckIsMaterial(info.type, info.subtype))
                {
                    count += intval(a[a.Length - 1]);
                }
            }
            // When CheckPlayerBackPack accepts the count, the award fits and no error is set.
            if (CheckPlayerBackPack(count))
            {
                return true;
            }
            RETURN_DATA["error"] = L("BACKPACK_IS_FULL"); //背包已满
            return false;
        }

        #endregion

        #region 活动处理

        /// <summary>
        /// 获取所有的活动列表
        /// </summary>
        /// <returns></returns>
        public JsonData GetAllHuoDongInfo()
        {
            // Returns the player's whole event table without filtering.
            return M("player_huodong");
        }

        /// <summary>
        /// 领取活动任务奖励
        /// </summary>
        /// <param name="data"></param>
        public void GetHuoDongAward(CCMD15608 data)
        {
            // The same id is used to find the definition, to look up the claim row and as both id
            // and task_id of the row written at the end.
            int id = data.task_id;
            TaskVO tvo = TaskManager.Instance.GetHuoDongVO(data.task_id);
            MData gotGoods = new MData();
            JsonData _gotGood = null;

            JsonData condition = new JsonData();
            condition["id"] = id;
            condition["state"] = C("TASK_AWARD");
            JsonData huodong = M("player_huodong").where(condition).find();
            // && binds tighter than ||, so this returns when the event was already claimed and is
            // not type 3, or when the award does not fit. Type 3 code events can therefore be
            // claimed again, once per distinct valid code.
            if (huodong != null && tvo.type != 3 || !AwardFits(tvo.award))
            {
                return;
            }

            if (tvo.type == 3)
            {
                // condition lists the valid codes separated by '|'. The match ignores case, and so
                // does the used-code lookup below.
                string[] tmpArr = tvo.condition.Split('|');
                bool codeListed = false;
                foreach (string code in tmpArr)
                {
                    if (code.ToLower() == data.code.ToLower())
                    {
                        codeListed = true;
                    }
                }
                if (!codeListed)
                {
                    RETURN_DATA["error"] = L("DUI_HUAN_ERROR1");     //非法兑换码
                    return;
                }
                // The same JsonData is reused to look up the lowercased code among codes already
                // used.
                condition.Clear();
                condition["code"] = data.code.ToLower();
                JsonData duiHuanCode = M("player_huodong_code").where(condition).find();
                if (duiHuanCode != null)
                {
                    RETURN_DATA["error"] = L("DUI_HUAN_ERROR2");     //兑换码已被领取
                    return;
                }
                // The code is recorded and saved before the awards are given, so each valid code
                // works only once.
                M("player_huodong_code").Add(condition);
                M("player_huodong_code").Save();
            }


            List<int> packIds = new List<int>();

            // Type 2 events take away the material with goods_id 20012, in the amount given by the
            // condition field. If CostPlayerMaterial fails, the claim stops before any award.
            if (tvo.type == 2)
            {
                int material_id = 20012;
                if (!CostPlayerMaterial(material_id, int.Parse(tvo.condition)))
                {
                    return;
                }
                JsonData goodsData = M("goods");
                // Collects the row ids of that material so the reply shows its updated stack.
                for (int i = 0; i < goodsData.Count; i++)
                {
                    JsonData g = goodsData[i];
                    int goods_id = intval(g["goods_id"]);
                    if (material_id == goods_id)
                    {
                        array_push(packIds, intval(g["id"]));
                    }
                }
                M("goods").Save();
            }
            // Award entries use the same format and handling as in GetTaskAward.
            string[] awards = explode(",", tvo.award);
            foreach (string award in awards)
            {
                string[] a = explode("|", award);
                if (a[0] == "cash") //zuan shi
                {
                    PLAYER_INFO["cash"] = intval(PLAYER_INFO["cash"]) + intval(a[1]);
                    _gotGood = new JsonData();
                    _gotGood["goods_id"] = C("GOODS_CASH"); //zuan shi
                    _gotGood["num"] = a[1];
                    gotGoods.Add(_gotGood);
                }
                else if (a[0] == "exp")
                {
                    int exp = intval(a[1]);

                    RETURN_DATA["old_level"] = PLAYER_INFO["level"];
                    RETURN_DATA["old_energy"] = PLAYER_INFO["energy"];
                    PLAYER_INFO["exp"] = intval(PLAYER_INFO["exp"]) + exp;
                    _gotGood = new JsonData();
                    _gotGood["goods_id"] = C("GOODS_EXP");
                    _gotGood["num"] = a[1];

                    CheckPlayerLevelUp(PLAYER_INFO);

                    RETURN_DATA["new_level"] = PLAYER_LEVEL;
                    RETURN_DATA["new_energy"] = intval(PLAYER_INFO["energy"]) - PLAYER_RAND_NUM;
                }
                else if (a[0] == "gold")
                {
                    PLAYER_INFO["gold"] = intval(PLAYER_INFO["gold"]) + intval(a[1]);
                    _gotGood = new JsonData();
                    _gotGood["goods_id"] = C("GOODS_GOLD"); //gold
                    _gotGood["num"] = a[1];
                    gotGoods.Add(_gotGood);
                }
                else if (a[0] == "goods")
                {
                    string goods_id;
                    string star;
                    string num;

                    if (a.Length == 4)
                    {
                        goods_id = a[1];
                        star = a[2];
                        num = a[3];
                    }
                    else
                    {
                        goods_id = a[1];
                        star = "0";
                        num = a[2];
                    }

                    _gotGood = new JsonData();
                    _gotGood["goods_id"] = goods_id;
                    _gotGood["num"] = num;
                    gotGoods.Add(_gotGood);
                    int give = give_goods(goods_id + "|" + star, C("IN_BACKPACK"), intval(num), 0);
                    array_push(packIds, give);
                }
            }
            // Built and added once per claim, after all the award items are given.
            huodong = new JsonData();
            huodong["id"] = id;
            huodong["task_id"] = id;
            // Type 2 rows are stored with state 0, so the TASK_AWARD lookup above never matches
            // them and the exchange can be repeated. Every other type is marked rewarded.
            if (tvo.type != 2)
            {
                huodong["state"] = C("TASK_AWARD");
            }
            else
            {
                huodong["state"] = 0; // 合成的活动 可以刷新
            }
            M("player_huodong").Add(huodong);

            // Only the row written by this claim is sent back, not the whole event table.
            MData huodongData = new MData();
            huodongData.Add(huodong);
            RETURN_DATA["huodong"] = huodongData;
            // The goods list is sent only when goods were given or material was used up.
            if (packIds.Count > 0)
            {
                RETURN_DATA["goods"] = getPlayerGoodsList(packIds);
            }
            RETURN_DATA["gotGoods"] = gotGoods;
            SendPlayerInfo();
            M("player").Save();
            M("player_huodong").Save();
        }

        #endregion

        #region 统计
        /// <summary>
        /// A login on the day after the stored time adds one to the streak, a login on the same
        /// day keeps it, any longer gap resets it to 1. The stored time is always replaced with now.
        /// </summary>
        public void CountLoginDay()
        {
            DateTime lastDate = DateTime.Now;
            int total = 1;
            MData loginDay = M("player_loginday");
            // IsNull means the player has no streak row yet.
            if (!loginDay.IsNull)
            {
                // Reads back the date written below with DateTime.ToString, parsed in the current
                // culture.
                lastDate = DateTime.Parse(loginDay["date"].ToString());
                total = int.Parse(loginDay["total"].ToString());
                // Compares calendar dates, not elapsed time: a stored 23:00 and a login at 00:10
                // the next day differ by one day and add to the streak.
                if ((DateTime.Now.Date - lastDate.Date).Days == 1)
                {
                    lastDate = DateTime.Now;
                    total++;
                }
                else if (lastDate.Date != DateTime.Today)
                {
                    total = 1;
                }
            }
            else
            {
                total = 1;
            }
            // The current time is stored in every case, so the next login is measured from this
            // one.
            loginDay["date"] = DateTime.Now.ToString();
            loginDay["total"] = total;

            M("player_loginday").Save();
        }

        #endregion
    }
}
