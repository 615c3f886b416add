/*
 * Shows the challenge lobby: a ten-row rank list built from local arrays, a displayed rank kept in
 * a static field, and the player's remaining attempts with a restore countdown. OnStart wires the
 * buttons, subscribes to server data, registers a one-second timer, draws the list and requests
 * command 59001. Each 59001 reply updates ChallengeManager, restarts the countdown when time
 * remains, and redraws. The timer tick refreshes the attempts text and asks for 59001 again once
 * the countdown has passed. OnClose stops the timer and unsubscribes, so later replies no longer
 * reach this window.
 */
using UnityEngine;
using System;

using Hoty.GameBase.SDK;

using BrateLix.Net;
using BrateLix.Resources;
using BrateLix.Net.Command;
using BrateLix.HUD.Windows;
using BrateLix.Scene.Challenge;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.Utils;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class ChallengeWindow : BaseWindow
    {
        public UIScrollView listView;
        public UITable listContent;

        public UILabel labChallengeInfo;
        public UILabel labChallengeTime;

        public UIButton btnViewAward;
        public UIButton btnViewRule;
        public UIButton btnStart;

        /// <summary>
        /// This is the moment the next attempt is restored. Each 59001 reply with a positive
        /// last_time sets it to now plus last_time seconds.
        /// </summary>
        private DateTime challengeNumTimer;
        /// <summary>
        /// Id returned by TimerManager.Add. It is used to start and stop the one-second tick that
        /// calls ChallengeNumRestoreTime.
        /// </summary>
        private int challengeNumTimeId;



        /// <summary>
        /// ShowInfo reads only indices 0 to 9, one per row, so the last three entries are not
        /// shown.
        /// </summary>
        private string[] icons = {
            "seer_tx_02",
            "seer_tx_01",      
            "seer_tx_03",      
            "seer_tx_02",      
            "seer_tx_02",      
            "seer_tx_01",      
            "seer_tx_01",      
            "seer_tx_03",      
            "seer_tx_03",      
            "seer_tx_03",      
            "seer_tx_02",      
            "seer_tx_01",      
            "seer_tx_01",      
        };
        private string[] names = {
  "十下十下",
        "尘世",    
        "666大叔",    
        "小伊2017",    
        "一线天",    
        "英雄",   
        "赛尔最强",    
        "17号仔",    
        "夏雪",    
        "非典式、想你",    
        "留住你",    
        "玩家12",    
        "玩家13"    
        };
        /// <summary>
        /// Each row shows this value as its level, and the same value plus 27 as its wave; for
        /// example, row 1 gets level 58 and wave 85. Only the first ten entries are read.
        /// </summary>
        private int[] levelNum = {
         58,
         55,
         53,
         52,
        50,
        49,
        48,
        47,
        46,
        45,
        45,
        44,
        43,
        43,
        43,
        42,
        42,
        42,
        41,
        41,
        41
        };
        private int[] scoreNum = {58,
        55,
        53,
        52,
        50,
        49,
        48,
        47,
        46,
        45,
        45,
        44,
        43,
        43,
        43,
        42,
        42,
        42,
        41,
        41,
        41
        };
        /// <summary>
        /// Because the field is static, the displayed rank is shared by every instance and survives
        /// reopening the window. It starts at a random value from 1000 to 1299, since Next excludes
        /// its upper bound.
        /// </summary>
        static int paiming = new System.Random().Next(1000, 1300);
        /// <summary>
        /// The fixed labels are localized before base.OnAwake. The info label shows a loading text
        /// and the time label stays empty until ShowInfo fills them.
        /// </summary>
        public override void OnAwake()
        {
            transform.FindChild("Anchor_Content/left/Sprite/Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_45");
            transform.FindChild("Anchor_Content/left/Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_46");
            transform.FindChild("Anchor_Content/left/bg/Label_1").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_47");
            transform.FindChild("Anchor_Content/left/bg/Label_2").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_48");
            transform.FindChild("Anchor_Content/left/bg/Label_3").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_49");

            transform.FindChild("Anchor_Content/right/btnViewAward/Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_50");
            transform.FindChild("Anchor_Content/right/btnRule/Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_51");
            transform.FindChild("Anchor_Content/right/btnChallenge/Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_52");
            transform.FindChild("Anchor_Content/right/Sprite/Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_53");
            base.OnAwake();            
            labChallengeInfo.text = "正在加载数据...";
            labChallengeTime.text = string.Empty;
        }

        public override void OnStart()
        {
            btnViewAward.gameObject.AddComponent<UIEventListener>().onClick = OnViewAward;
            btnViewRule.gameObject.AddComponent<UIEventListener>().onClick = OnViewRule;
            btnStart.gameObject.AddComponent<UIEventListener>().onClick = OnStart;

            NetManager.Instance.OnReceiveServerData += OnReceiveServerData;

            // The timer is only registered here. It starts ticking once a 59001 reply reports a
            // positive last_time.
            challengeNumTimeId = TimerManager.Instance.Add(ChallengeNumRestoreTime, 1, false);
           
            base.OnStart();

            ShowInfo();
            // The attempt count shown comes from the server's 59001 reply.
            SendDataToServer(59001);
        }

         
        /// <summary>
        /// Builds ten new rows on each call, and ShowInfo also runs on every 59001 reply, so the
        /// rows of an earlier call are removed first.
        /// </summary>
        private void ShowInfo()
        {
            // Rows from an earlier call are cleared so the table does not keep stacking new rows
            // on every reply.
            foreach (Transform row in listContent.transform)
            {
                Destroy(row.gameObject);
            }
            // id is the 1-based rank and also becomes the row's object name. OnShowUserInfo parses
            // that name back, so clicking row 3 opens UserInfoWindow with uid 3.
            int id = 1;
            string rank = string.Empty;
            for (int i = 0; i < 10; i++)
            {
                GameObject item = ResourcesManager.Instance.InstantiateHUDObject("ChallengeRankItem");
                item.name = id.ToString();
                UIEventListener.Get(item).onClick = OnShowUserInfo;
                Transform transform = item.transform;

                // Ranks 1 to 3 use the medal sprites "arenajz01" to "arenajz03". Ranks 4 to 10
                // show the number in a label instead.
                if (id < 4)
                {
                    Transform num = transform.FindChild("buttons/ranknum");
                    num.gameObject.SetActive(true);
                    num.GetComponent<UISprite>().spriteName = "arenajz0" + id;
                }
                else
                {
                    Transform num = transform.FindChild("buttons/labRanknum");
                    num.gameObject.SetActive(true);
                    num.GetComponent<UILabel>().text = id.ToString();
                }


                transform.FindChild("avatar").GetComponent<UISprite>().spriteName = icons[i];
                transform.FindChild("spVip").gameObject.SetActive(true);
                transform.FindChild("labName").GetComponent<UILabel>().text = names[i];
                transform.FindChild("labLevel").GetComponent<UILabel>().text ="等级:"+ levelNum[i]+"级";

                rank = LanguageManager.Instance.GetValueByKey("WAVE_NUM");
                rank = rank.Replace("#", (levelNum[i] + 27 ).ToString ());
                transform.FindChild("labWave").GetComponent<UILabel>().text = rank;

                // This lets a drag that starts on a row scroll listView.
                item.AddComponent<UIDragScrollView>().scrollView = listView;

                transform.parent = listContent.transform;
                // After reparenting, position and scale are reset. Setting repositionNow makes the
                // UITable lay out the rows.
                transform.localPosition = Vector3.zero;
                transform.localScale = Vector3.one;
                listContent.repositionNow = true;

                id ++;
            }

            labChallengeInfo.text =  "无尽模式\n累积全服排名\n前100名可获得奖励";

            // Writes the rank with the attempt count on labChallengeTime.
            ChallengeNumRestoreTime();
        }



        /// <summary>
        /// Only commands 59001 and 59004 are handled; every other command is ignored.
        /// </summary>
        public void OnReceiveServerData(int cmd, BaseCommand data)
        {
            switch (cmd)
            {
                // 挑战信息
                case 59001:
                    ChallengeManager.Instance.UpdateChallengeInfo(data as SCMD59001);
                    // The countdown is only armed when the server reports seconds left until the
                    // next attempt is restored.
                    if (ChallengeManager.Instance.playerChallengeInfoVO.last_time > 0)
                    {
                        challengeNumTimer = DateTime.Now.AddSeconds(ChallengeManager.Instance.playerChallengeInfoVO.last_time);
                        TimerManager.Instance.Start(challengeNumTimeId);
                    }

                    ShowInfo();
                    break;

                // 开始挑战
                case 59004:
                    // A 59004 reply enters scene 602, the same scene the start button requests.
                    BrateLix.Scene.SceneManager.Instance.RequestEnterScence(0, 602);
                    break;
            }
        }

        /// <summary>
        /// Runs on every timer tick and at the end of ShowInfo. When left_times is below
        /// total_times, the text shows "left/total  (countdown)", for example "2/5  (…)". Once the
        /// countdown has passed, the timer is stopped and 59001 is requested again; the reply sets
        /// a new deadline and restarts the timer. When attempts are full, only "left/total" is
        /// shown.
        /// </summary>
        private void ChallengeNumRestoreTime()
        {
            string labChallengeNum = LanguageManager.Instance.GetValueByKey("LABEL1");
            if (ChallengeManager.Instance.playerChallengeInfoVO.left_times < ChallengeManager.Instance.playerChallengeInfoVO.total_times)
            {
                string intervalTime = TimerUtils.GetIntervalTime(challengeNumTimer, false, true, true);
                string strChallengeNum = string.Format("{0}/{1}  ({2})", ChallengeManager.Instance.playerChallengeInfoVO.left_times, ChallengeManager.Instance.playerChallengeInfoVO.total_times, intervalTime);
                labChallengeNum = labChallengeNum.Replace("#", strChallengeNum);

                // This is the number of seconds past challengeNumTimer. It is negative while the
                // countdown is still running, so the re-request waits until it reaches zero.
                int time = (int)DateTime.Now.Subtract(challengeNumTimer).TotalSeconds;
                if (time >= 0 && ChallengeManager.Instance.playerChallengeInfoVO.last_time > 0)
                {
                    TimerManager.Instance.Stop(challengeNumTimeId);
                    SendDataToServer(59001);
                }
            }
            else
            {
                string strChallengeNum = string.Format("{0}/{1}", ChallengeManager.Instance.playerChallengeInfoVO.left_times, ChallengeManager.Instance.playerChallengeInfoVO.total_times);
                labChallengeNum = labChallengeNum.Replace("#", strChallengeNum);
            }            
            // The rank line comes first and the attempts line goes below it.
            labChallengeTime.text = "当前排名："+ paiming + "\n" + labChallengeNum;
        }


        /// <summary>
        /// The uid comes from the row name, which ShowInfo set to the rank number.
        /// </summary>
        private void OnShowUserInfo(GameObject button)
        {
            int uid = int.Parse(button.name);
            GameObject go = ShowWindow("UserInfoWindow");
            go.GetComponent<UserInfoWindow>().uid = uid;
        }



        private void OnViewAward(GameObject button)
        {
            ShowWindow("ChallengeAwardWindow");
        }

        private void OnViewRule(GameObject button)
        {

        }
        /// <summary>
        /// Requests the challenge scene, then lowers the static rank by a random step that depends
        /// on its band. Above 1000 the step is 20 to 79, above 500 it is 5 to 19, above 200 it is 2
        /// to 4, and above 120 it is exactly 1, since Next(1, 2) can only return 1. For example,
        /// 1150 becomes a value from 1071 to 1130. A result below 110 is set to 118. A rank of 121
        /// drops to 120 and then no longer changes.
        /// </summary>
        private void OnStart(GameObject button)
        {
            BrateLix.Scene.SceneManager.Instance.RequestEnterScence(0, 602);
            if (paiming > 1000)
            {
                paiming -= new System.Random().Next(20, 80);
            }
            else if (paiming > 500)
            {
                paiming -= new System.Random().Next(5, 20);
            }
            else if (paiming > 200)
            {
                paiming -= new System.Random().Next(2, 5);
            }
            else if (paiming > 120)
            {
                paiming -= new System.Random().Next(1, 2);
            }
            if (paiming < 110)
            {
                paiming = 118;
            }
        }


        /// <summary>
        /// Stops the countdown tick and removes the server-data handler that OnStart added. It also
        /// tells the home scene to play its position change with false before the base close.
        /// </summary>
        public override void OnClose(GameObject button)
        {
            TimerManager.Instance.Stop(challengeNumTimeId);
            NetManager.Instance.OnReceiveServerData -= OnReceiveServerData;

            (BrateLix.Scene.SceneManager.Instance.CurrentSence as BralaVio.FightCorpse.Scene.HomeScene).PlayPosition(false);
            base.OnClose(button);
        }
    }
}
