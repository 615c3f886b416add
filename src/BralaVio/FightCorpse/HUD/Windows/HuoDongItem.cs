/*
 * Fills one task row from a TaskVO with its title and progress, its description, a row of award
 * slots, and a claim button whose look and click handler follow the task state. setData lays out
 * everything, including parsing the award string into the fixed award slots. Refresh later redraws
 * only the title and button from the same stored taskVO, so setData must run first. A goods award
 * keeps its goods id in its GameObject's name, which OnShowGoodsInfo parses back on click. A
 * claimable task routes the button click to OnGetHuoDongAward, which sends the stored task_id to
 * TaskManager.
 */
using System;
using UnityEngine;
using BralaVio.FightCorpse.Common;
using BrateLix.Scene.Task;
using BrateLix.Scene.VO.BackPack;
using BrateLix.Scene.BackPack;
using BralaVio.FightCorpse.Utils;
using BralaVio.FightCorpse.VO.Equip;

namespace BralaVio.FightCorpse.HUD.Windows
{
    public class HuoDongItem : MonoBehaviour
    {
        public UILabel labName;
        public UILabel labDec;
        public UISprite bg;
        public UISprite icon;
        /// <summary>
        /// Award slot objects, filled in order by setData; each needs icon, goods and labValue
        /// children.
        /// </summary>
        public GameObject[] award;
        public Transform btnViewInfo;
        /// <summary>
        /// Set by setData and read later by Refresh and OnGetHuoDongAward.
        /// </summary>
        [HideInInspector]
        public TaskVO taskVO;
        public void setData(TaskVO vO)
        {
            // The button text is reset before the null check, so a null vO still resets the label
            // but leaves the awards and button state as they were.
            btnViewInfo.transform.FindChild("labText").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_220");
            taskVO = vO;
            if (taskVO == null)
            {
                return;
            }

            // Title with progress on a second line inside an NGUI color tag, e.g. num 3 and
            // total_num 5 give "(3/5)".
            labName.text = taskVO.title + "\n[33ffff](" + taskVO.num + "/" + taskVO.total_num + ")[-]";
            labDec.text = taskVO.desc;
            //Award
            foreach (GameObject o in award)
            {
                // Every slot is hidden first, so slots beyond the number of award entries stay
                // hidden.
                o.SetActive(false);
            }
            // award holds comma-separated entries, each split on '|', and the first field picks
            // the kind; e.g. "goods|1001|5,abc|200" fills two slots: goods id 1001 shown as X5,
            // then sprite abc shown as X200.
            string[] awards = taskVO.award.Split(',');
            string[] awardvalues = null;
            string key;
            int index = 0;
            Transform item;
            foreach (string awardinfo in awards)
            {
                // Each entry takes the next slot in order.
                item = award[index].transform;
                item.gameObject.SetActive(true);
                awardvalues = awardinfo.Split('|');
                key = awardvalues[0];
                if (key == "goods")
                {
                    // The goods id becomes the goods child's name so OnShowGoodsInfo can parse it
                    // back on click.
                    int value = int.Parse(awardvalues[1]);
                    item.FindChild("icon").gameObject.SetActive(false);
                    GameObject obj = item.FindChild("goods").gameObject;
                    obj.SetActive(true);
                    obj.name = value.ToString();
                    obj.GetComponent<UIEventListener>().onClick = OnShowGoodsInfo;
                    GoodsBasic basic = GoodsListManage.Instance.getBasicGood(value);

                    // If the id has no basic record, the icon texture and count label are not set.
                    if (basic != null)
                    {
                        GameObject icon = obj.transform.FindChild("icon").gameObject;
                        icon.GetComponent<UITexture>().mainTexture = basic.goodsIcon();
                        obj.AddComponent<UIButton>().tweenTarget = icon;
                        // With four or more fields the count comes from the fourth, e.g.
                        // "goods|1001|0|5" shows X5; otherwise the third field is the count.
                        if (awardvalues.Length > 3)
                        {
                            item.FindChild("labValue").GetComponent<UILabel>().text = "X" + awardvalues[3];
                        }
                        else
                        {
                            item.FindChild("labValue").GetComponent<UILabel>().text = "X" + awardvalues[2];
                        }
                    }
                }
                else
                {
                    item.FindChild("goods").gameObject.SetActive(false);
                    item.FindChild("icon").gameObject.SetActive(true);
                    // For any key other than goods, the key itself is the sprite name and the
                    // second field is the count.
                    item.FindChild("icon").GetComponent<UISprite>().spriteName = key;
                    item.FindChild("labValue").GetComponent<UILabel>().text = "X" + awardvalues[1];
                }
                index++;
            }

            //State
            if (taskVO.state == TaskState.TASK_NEW)
            {
                // A new task takes precedence over progress: even with num at or above total_num,
                // the button stays disabled and shows Background1.
                icon.spriteName = "redeg01";
                // The button's one listener is reused, so clearing onClick stops the claim.
                UIEventListener.Get(btnViewInfo.gameObject).onClick = null;
                btnViewInfo.FindChild("Background").GetComponent<UISprite>().spriteName = "target_but_01";
                icon.spriteName = "challengebt03";
                btnViewInfo.GetComponent<UIButton>().enabled = false;
                btnViewInfo.FindChild("Background1").gameObject.SetActive(true);
                btnViewInfo.FindChild("Background2").gameObject.SetActive(false);
                btnViewInfo.FindChild("Background3").gameObject.SetActive(false);
                btnViewInfo.GetComponent<UIButton>().tweenTarget = btnViewInfo.FindChild("Background1").gameObject;
            }
            else if (taskVO.num >= taskVO.total_num && taskVO.state != TaskState.TASK_AWARD)
            {
                // Reached when the count is complete and the award is not yet taken: the button is
                // enabled, shows Background2 and the claim text, and a click calls
                // OnGetHuoDongAward.
                icon.spriteName = "challengebt03";
                btnViewInfo.FindChild("Background1").gameObject.SetActive(false);
                btnViewInfo.FindChild("Background2").gameObject.SetActive(true);
                btnViewInfo.FindChild("Background3").gameObject.SetActive(false);
                btnViewInfo.FindChild("labText").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("GET_TASK_AWRAD");
                btnViewInfo.FindChild("labText").transform.localPosition = new Vector3(0, 2, 0);
                UIEventListener.Get(btnViewInfo.gameObject).onClick = OnGetHuoDongAward;
                btnViewInfo.GetComponent<UIButton>().enabled = true;
                btnViewInfo.GetComponent<UIButton>().tweenTarget = btnViewInfo.FindChild("Background2").gameObject;
            }
            else if (taskVO.state == TaskState.TASK_AWARD)
            {
                // Award already taken: no click handler, button disabled, text cleared,
                // Background3 shown. A state that matches none of the three branches keeps the
                // button as the previous call left it.
                UIEventListener.Get(btnViewInfo.gameObject).onClick = null;
                icon.spriteName = "challengebt03";
                btnViewInfo.GetComponent<UIButton>().enabled = false;
                btnViewInfo.FindChild("labText").GetComponent<UILabel>().text = string.Empty;
                btnViewInfo.FindChild("Background1").gameObject.SetActive(false);
                btnViewInfo.FindChild("Background2").gameObject.SetActive(false);
                btnViewInfo.FindChild("Background3").gameObject.SetActive(true);
            }
            // The row's own UIButton highlights the bg sprite.
            gameObject.GetComponent<UIButton>().tweenTarget = bg.gameObject;
        }

        /// <summary>
        /// Only wired while the claim branch is active; sends the stored task's id to TaskManager.
        /// </summary>
        private void OnGetHuoDongAward(GameObject button)
        {
            TaskManager.Instance.GetHuoDongAward(taskVO.task_id);
        }

        /// <summary>
        /// Click listener on each goods award; button.name holds the goods id that setData wrote.
        /// </summary>
        public void OnShowGoodsInfo(GameObject button)
        {
            int id = int.Parse(button.name);
            EquipUtils.ShowGoodsTipsByGoodsId(id);
        }

        /// <summary>
        /// Redraws the title, progress and button state from the stored taskVO without touching the
        /// awards. A null taskVO returns after only resetting the label.
        /// </summary>
        public void Refresh()
        {
            btnViewInfo.transform.FindChild("labText").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_220");
            if (taskVO == null)
            {
                return;
            }

            labName.text = taskVO.title + "\n[33ffff](" + taskVO.num + "/" + taskVO.total_num + ")[-]";

            //State
            if (taskVO.state == TaskState.TASK_NEW)
            {
                // Same three-way button logic as in setData.
                icon.spriteName = "redeg01";
                UIEventListener.Get(btnViewInfo.gameObject).onClick = null;
                btnViewInfo.FindChild("Background").GetComponent<UISprite>().spriteName = "target_but_01";
                icon.spriteName = "challengebt03";
                btnViewInfo.GetComponent<UIButton>().enabled = false;
                btnViewInfo.FindChild("Background1").gameObject.SetActive(true);
                btnViewInfo.FindChild("Background2").gameObject.SetActive(false);
                btnViewInfo.FindChild("Background3").gameObject.SetActive(false);
                btnViewInfo.GetComponent<UIButton>().tweenTarget = btnViewInfo.FindChild("Background1").gameObject;
            }
            else if (taskVO.num >= taskVO.total_num && taskVO.state != TaskState.TASK_AWARD)
            {
                icon.spriteName = "challengebt03";
                btnViewInfo.FindChild("Background1").gameObject.SetActive(false);
                btnViewInfo.FindChild("Background2").gameObject.SetActive(true);
                btnViewInfo.FindChild("Background3").gameObject.SetActive(false);
                btnViewInfo.FindChild("labText").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("GET_TASK_AWRAD");
                btnViewInfo.FindChild("labText").transform.localPosition = new Vector3(0, 2, 0);
                UIEventListener.Get(btnViewInfo.gameObject).onClick = OnGetHuoDongAward;
                btnViewInfo.GetComponent<UIButton>().enabled = true;
                btnViewInfo.GetComponent<UIButton>().tweenTarget = btnViewInfo.FindChild("Background2").gameObject;
            }
            else if (taskVO.state == TaskState.TASK_AWARD)
            {
                UIEventListener.Get(btnViewInfo.gameObject).onClick = null;
                icon.spriteName = "challengebt03";
                btnViewInfo.GetComponent<UIButton>().enabled = false;
                btnViewInfo.FindChild("labText").GetComponent<UILabel>().text = string.Empty;
                btnViewInfo.FindChild("Background1").gameObject.SetActive(false);
                btnViewInfo.FindChild("Background2").gameObject.SetActive(false);
                btnViewInfo.FindChild("Background3").gameObject.SetActive(true);
            }

            gameObject.GetComponent<UIButton>().tweenTarget = bg.gameObject;
        }
    }
}
