/*
 * Loads task.txt and huodong.txt into two dictionaries keyed by task_id. It then overwrites each
 * event's state with the state in the local server's 15607 reply, so both loads must come first.
 * It also reads the login-day count from the local database and asks for an event award with
 * command 15608.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BrateLix.Local;
using BrateLix.Net;
using BrateLix.Net.Command;
using Welrinex.GameBase.SDK;

namespace BrateLix.Scene.Task
{
    public class TaskManager
    {
        private static readonly TaskManager _instance = new TaskManager();

        public static TaskManager Instance
        {
            get
            {
                return TaskManager._instance;
            }
        }

        public Dictionary<int, TaskVO> TaskDic = new Dictionary<int, TaskVO>();
        public Dictionary<int, TaskVO> HuoDongDic = new Dictionary<int, TaskVO>();

        public TaskVO GetTaskVO(int taskId)
        {
            TaskVO vo;
            TaskDic.TryGetValue(taskId, out vo);
            return vo;
        }

        public TaskVO GetHuoDongVO(int id)
        {
            TaskVO vo;
            HuoDongDic.TryGetValue(id, out vo);
            return vo;
        }

        // Consecutive login days as the local server counts them.
        public int GetLoginDay()
        {
            BaseModle m = new BaseModle();
            BrateLix.Local.DB.MData loginDay = m.M("player_loginday");
            // A missing player_loginday row counts as 0 days; otherwise the row's total is read as
            // an int.
            return loginDay.IsNull ? 0 : m.intval(loginDay["total"]);
        }

        public TimeSpan GetOnLineTime()
        {
            // Seconds since the player started, e.g. 125.5 becomes 00:02:05.5.
            return TimeSpan.FromSeconds(Time.realtimeSinceStartup);
        }

        public void GetHuoDongAward(int taskId)
        {
            CCMD15608 cmd = new CCMD15608();
            cmd.type = 1;
            cmd.task_id = taskId;
            NetManager.Instance.SendData(Command.CCMD_15608, cmd);
        }

        public void InitData()
        {
            foreach (TaskVO vo in ConfigDataManager.Instance.LoadFileToList<TaskVO>("task.txt"))
            {
                TaskDic[vo.task_id] = vo;
            }
            foreach (TaskVO vo in ConfigDataManager.Instance.LoadFileToList<TaskVO>("huodong.txt"))
            {
                HuoDongDic[vo.task_id] = vo;
            }
            // The events' states as the local server keeps them.
            foreach (TaskVO vo in LocalManager.Instance.HandleCommand(15607, null).huoDongList)
            {
                // Every id in the reply must be in huodong.txt, or the indexer throws
                // KeyNotFoundException.
                HuoDongDic[vo.task_id].state = vo.state;
            }
        }
    }
}
