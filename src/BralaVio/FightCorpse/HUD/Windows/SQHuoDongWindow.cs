/*
 * Builds the activity window's four tabs and keeps their task rows current. OnTab switches the
 * visible tab and chooses the scroll view and table for it. ShowTaskList then destroys the
 * previous rows and fills each matching task's progress from login days, an item count or online
 * time, before AddTaskItem creates one row per task. On the fourth tab, TimeCount re-runs every
 * second to update the online-time label and the rows. A redeem code typed into the input is sent
 * to the server, and the reply either rebuilds the second tab or marks the matching row as
 * complete.
 */
using UnityEngine;
using System.Collections.Generic;
using BrateLix.HUD.Windows;
using BrateLix.Scene.Task;
using BrateLix.Scene;
using BrateLix.Scene.BackPack;
using BrateLix.Net.Command;
using BrateLix.Net;
using System;
using BrateLix.Resources;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.Scene;

namespace BralaVio.FightCorpse.HUD.Windows
{
	public class SQHuoDongWindow : BaseWindow
	{
		public UIScrollView[] listViewList;
		public UITable[] listContentList;
		public UILabel labOnlineTime;
		private UIScrollView listView;
		private UITable listContent;
		
		public UIInput txtCode;
		public GameObject btnCode;
		private WeaponTip tipsCls;
		
		//记录选中的任务标签
		private int selIndex = - 1;
		//记录显示的任务列表对象
		public Transform[] tabs = new Transform[4];
		public Transform[] contents = new Transform[4];
		
		/// <summary>
		/// Rows created by AddTaskItem; the next ShowTaskList destroys them, and TimeCount and the
		/// server reply update them.
		/// </summary>
		private List<HuoDongItem> reFreshItemList = new List<HuoDongItem>();
		
		#region WINDOW METHODS
		
		public override void OnStart()
		{
			base.OnStart();
			foreach (Transform tab in tabs) {
				tab.gameObject.AddComponent<UIEventListener>().onClick = OnTab;
			}
			
			btnCode.AddComponent<UIEventListener>().onClick = OnInputCode;
			
			// This handler is removed again in OnClose.
			NetManager.Instance.OnReceiveServerData += new ReceiveNetWorkData(OnReceiveServerData);
			
			// Opens the first tab by default, so selIndex is always set once the window has
			// started.
			OnTab(tabs [0].gameObject);
			tipsCls = SceneManager.Instance.CurrentSence.ShowWindow("WeaponTip").GetComponent<WeaponTip>();
			// The WeaponTip window shown on the line above is closed again after 0.1 seconds by
			// closeVin.
			Invoke("closeVin", 0.1f);
			
		}
		
		private void closeVin(){
			tipsCls.Close();
		}
		/// <summary>
		/// Blank or whitespace-only input only shows an alert. Any other text is sent as typed,
		/// without trimming, and the reply is handled in OnReceiveServerData.
		/// </summary>
		private void OnInputCode(GameObject go)
		{
			if (txtCode.value.Trim() == string.Empty) {
				AlertMessageTip (LanguageManager.Instance.GetValueByKey ("DUI_HUAN_NOT_INPUT"));
				return;
			}
			
			CCMD15608 msg = new CCMD15608();
			msg.type = 1;
			msg.task_id = 3000;
			msg.code = txtCode.value;
			SendDataToServer(Command.CCMD_15608, msg);
		}
			
		/// <summary>
		/// Shows one of the tab's two backgrounds and points the button's tween at the one that is
		/// visible, so hover and press effects apply to the shown sprite.
		/// </summary>
		private void OnSeTab (Transform go, bool isSel)
		{
			go.FindChild ("Background1").gameObject.SetActive (!isSel);
			go.FindChild ("Background2").gameObject.SetActive (isSel);
			if (isSel)
			{
				go.GetComponent<UIButton> ().tweenTarget = go.FindChild ("Background2").gameObject;
			} 
			else
			{
				go.GetComponent<UIButton> ().tweenTarget = go.FindChild ("Background1").gameObject;
			}
		}
		
		private void OnTab (GameObject go)
		{
			// The tab index comes from the fourth character of the object's name. For example, a
			// name whose fourth character is '2' gives index 1. A name shorter than four
			// characters, or one without a digit there, throws.
			int tIndex = int.Parse (go.name.Substring (3, 1)) - 1;
			if (selIndex == tIndex) return;
			
			if (selIndex > - 1)
			{
				//清空旧选中tab
				OnSeTab (tabs [selIndex], false);
				contents [selIndex].gameObject.SetActive (false);
			}
			//显示新选中tab
			selIndex = tIndex;
			OnSeTab (tabs [selIndex], true);
			contents [selIndex].gameObject.SetActive (true);
			
			listView = listViewList [selIndex];
			listContent = listContentList [selIndex];
			// Stops the one-second TimeCount loop, so the loop only runs while the fourth tab is
			// open.
			CancelInvoke ("TimeCount");
			switch (selIndex)
			{
			case 0:
				ShowTaskList (1);
				break;
			case 1:
				ShowTaskList (2);
				break;
			case 2:
				// No task list is built for the third tab.
				break;
			case 3:
				ShowTaskList (4);
				Invoke ("TimeCount", 1f);
				break;
			}
			
		}
		
		private void ShowTaskList (int taskType)
		{
			//remove所有已经显示的活动项
			foreach (HuoDongItem item in reFreshItemList) {
				Destroy (item.gameObject);
			}
			
			reFreshItemList.Clear ();

			Dictionary<int, TaskVO> tDic = TaskManager.Instance.HuoDongDic;
			int loginDay = TaskManager.Instance.GetLoginDay ();
			int goodsNum = GoodsListManage.Instance.GoodsNumByGoodsId (20012);
			// Online time in whole minutes. For example, 150.7 minutes becomes 150.
			int onLineTime = (int)TaskManager.Instance.GetOnLineTime ().TotalMinutes;
			float t = 60f;
			
			foreach (TaskVO item in tDic.Values) {
				if (item.type == taskType) {
					if (item.state == TaskState.TASK_NEW) {
						// Any task that is still new is marked as read as soon as its list is
						// shown.
						item.state = TaskState.TASK_READ;
					}
					
					if (item.type == 1) {
						listView = listViewList [0];
						listContent = listContentList [0];
						item.total_num = int.Parse (item.condition);
						if (item.state != TaskState.TASK_AWARD)
							item.num = loginDay <= item.total_num ? loginDay : item.total_num;//当前判断数依据的是登陆3天
						else
							item.num = item.total_num;
					}
					if (item.type == 2) {
						listView = listViewList [1];
						listContent = listContentList [1];
						item.total_num = int.Parse (item.condition);
						if (item.state != TaskState.TASK_AWARD)
							item.num = goodsNum <= item.total_num ? goodsNum : item.total_num;
						else
							item.num = item.total_num;
					}
					
					if (item.type == 4) {
						listView = listViewList [3];
						listContent = listContentList [3];
						item.total_num = int.Parse (item.condition);
						if (item.state != TaskState.TASK_AWARD) {
							//如果是按小时计算的，num的值是小时数，否则为分钟数
							if (item.total_num >= t) {
								item.total_num = Mathf.FloorToInt (item.total_num / t);
								
								int tOffTimeHour = Mathf.FloorToInt (onLineTime / t);
								item.num = tOffTimeHour <= item.total_num ? tOffTimeHour : item.total_num;
							} else {
								item.num = onLineTime <= item.total_num ? onLineTime : item.total_num;
							}
						} else {
							if (item.total_num >= t) {
								item.total_num = Mathf.FloorToInt (item.total_num / t);
							}
							item.num = item.total_num;
						}
					}
					
					AddTaskItem (item.type, item, "SQ_QD_Item");
				}
			}
			
		}
		
		/// <summary>
		/// 向列表添加任务事件
		/// </summary>
		private void AddTaskItem (int type, TaskVO taskVO, string prefabName)
		{
			GameObject itemGo = null;
			Transform item = null;
			itemGo = ResourcesManager.Instance.InstantiateHUDObject ("SQ_QD_Item");
			item = itemGo.transform;
			HuoDongItem huoDongItem = itemGo.GetComponent<HuoDongItem> ();
			// Uses the listView and listContent fields that OnTab or ShowTaskList set, so rows go
			// into the current tab's table. The prefabName argument is not used; the row prefab
			// name is fixed.
			itemGo.AddComponent<UIDragScrollView> ().scrollView = listView;
			item.parent = listContent.transform;
			item.localPosition = Vector3.zero;
			item.localScale = Vector3.one;
			// Asks the table to lay out its children again, because each row is first placed at
			// the origin.
			listContent.repositionNow = true;
			
			reFreshItemList.Add (huoDongItem);
			huoDongItem.setData (taskVO);
		}

		private void OnReceiveServerData (int cmd, BaseCommand data)
		{
			switch (cmd) {
			case Command.CCMD_15608:
				// The reply is handled only when it carries received goods.
				if (data.gotGoodsDic.Values.Count > 0) {
					//显示得到的商品列表
					GetGoodsWin gWin = ShowWindow("GetGoodsWin").GetComponent<GetGoodsWin> ();
					gWin.SetData (data.gotGoodsDic);
					txtCode.value = string.Empty;
					
					//刷新兑换列表
					if (selIndex == 1) {
						// The second tab's progress depends on how many of one item the player
						// holds, so its list is rebuilt.
						ShowTaskList (2);
					} else {
						//刷新活动界面
						foreach (HuoDongItem huoDongItem in reFreshItemList) {
							TaskVO huoDongVo = huoDongItem.taskVO;
							// Only the first entry of huoDongList is matched, and that item is
							// marked complete with the server's state.
							if (huoDongVo.task_id == data.huoDongList [0].task_id) {
								huoDongVo.num = huoDongVo.total_num;
								huoDongVo.state = data.huoDongList [0].state;
								huoDongItem.Refresh ();
							}
						}
					}
				}
				break;
			}
		}

		public override void OnClose(GameObject button)
		{
			// Removing with a new delegate works because delegates compare equal by target and
			// method.
			NetManager.Instance.OnReceiveServerData -= new ReceiveNetWorkData(OnReceiveServerData);
			(SceneManager.Instance.CurrentSence as HomeScene).PlayPosition(false);
			base.OnClose(button);
		}

		#endregion
		
		private void TimeCount(){
			TimeSpan t = TaskManager.Instance.GetOnLineTime();
			labOnlineTime.text = "您已累计在线：" + t.Hours + "小时" + t.Minutes + "分" + t.Seconds + "秒";
		
			foreach (HuoDongItem item in this.reFreshItemList) {
				TaskVO activityVo = item.taskVO;
				if (activityVo.state != TaskState.TASK_AWARD)
				{
					// A condition of 60 minutes or more was turned into hours by ShowTaskList.
					if(int.Parse(activityVo.condition) >= 60){//如果设置的是小时
						// TimeCount uses the raw condition because ShowTaskList has already turned
						// total_num into hours. The value in hours or minutes is then capped at
						// total_num, as in ShowTaskList.
						activityVo.num = Mathf.FloorToInt((float)t.TotalHours) <= activityVo.total_num?Mathf.FloorToInt((float)t.TotalHours):activityVo.total_num;
					}
					else{//如果是分钟
						activityVo.num = Mathf.FloorToInt((float)t.TotalMinutes) <= activityVo.total_num?Mathf.FloorToInt((float)t.TotalMinutes):activityVo.total_num;
					}
				}
				else
					activityVo.num = activityVo.total_num;
				item.Refresh();
			}
			
			// Schedules the next tick. The loop continues until OnTab calls CancelInvoke.
			Invoke ("TimeCount", 1f);
		}
	}
}
