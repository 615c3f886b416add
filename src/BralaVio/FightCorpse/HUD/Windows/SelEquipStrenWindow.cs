/*
 * Lists the player's equippable goods, both equipped and in the backpack, as selectable rows and
 * shows the chosen item in an info panel. From that panel the player can open the strengthen
 * window. Each row stores its goods id in a "labID" label, and selection and refresh read the id
 * back from it. Server messages 15062 and SCMD_30014 update the upgrade notices and strength
 * counts on the rows, then reselect the highlighted row so the panel shows fresh data.
 */
using System.Collections.Generic;
using UnityEngine;
using BrateLix.HUD.Windows;
using BrateLix.Net;
using BrateLix.Resources;
using BrateLix.Scene;
using BrateLix.Scene.BackPack;
using BrateLix.Scene.VO.BackPack;
using BrateLix.Net.Command;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.Scene;
using BralaVio.FightCorpse.VO.Equip;

namespace BralaVio.FightCorpse.HUD.Windows
{
	public class SelEquipStrenWindow : BaseWindow
	{
		public EquipInfoPanel equipInfoPanel;
		
		public UIScrollView WeaponScroll;
		public UITable ListContent;
		
		private EquipVO weaponVo;
		private UISprite selectItem;
		private List<EquipVO> goodsList = new List<EquipVO>();
		private List<GameObject> itemGoList = new List<GameObject>();
		
		public override void OnAwake()
		{
			
			// The labels are set before base.OnAwake runs.
			base.transform.FindChild("SelectPanle/offset/goodsList/Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_115");
			base.transform.FindChild("EquipInfoPanel/offset/labPrice").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_116");
			
			base.transform.FindChild("EquipInfoPanel/offset/btnParts/Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_117");
			base.transform.FindChild("EquipInfoPanel/offset/btnEquip/Label").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_118");
			base.transform.FindChild("EquipInfoPanel/offset/btnStrengthen/Label").GetComponent<UILabel>().text=LanguageManager.Instance.GetValueByKey("LABLE_119");
			base.transform.FindChild("EquipInfoPanel/offset/Quality/labQuality").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_120");
			
			base.transform.FindChild("EquipInfoPanel/offset/labQiangHuaLevel").GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LABLE_121");
			
			base.OnAwake();	
		}
		public override void OnStart()
		{
			ShowWeaponList();
			base.OnStart();	
			
			// This handler is removed again in OnClose.
			NetManager.Instance.OnReceiveServerData+=new ReceiveNetWorkData(OnReceiveServerData);	
		}

		public override void OnShowAnimationEnd()
		{
			base.OnShowAnimationEnd();
			// Moves the scroll view back to its start once the show animation has finished.
			WeaponScroll.ResetPosition();
		}
		
		private void ShowWeaponList()
		{
			EquipVO equipVo = null;
			
			//从装备表复制一份过来
			List<GoodsInfo> list = new List<GoodsInfo>();
			Dictionary<int,GoodsInfo> tmpGoodsList=GoodsListManage.Instance.CurEquipGoodsList;
			foreach (GoodsInfo item in tmpGoodsList.Values){
				// Equipped goods of types 1, 2, 6, 7 and 8 are listed. Backpack goods also include
				// type 3.
				if(item.type == 1 ||
				   item.type == 2 ||
				   item.type == 6 ||item.type == 7||item.type == 8
					)
					list.Add(item);
			}
			
			tmpGoodsList=GoodsListManage.Instance.BackPackGoodsList;
			foreach (GoodsInfo item in tmpGoodsList.Values)
			{
				if(item.type == 1 ||
				   item.type == 3||
				   item.type == 2 ||
				   item.type == 6 ||item.type == 7 ||item.type == 8)
					list.Add(item);
			}
			
			goodsList.Clear();
			foreach (GoodsInfo goodsInfo in list){
				equipVo = new EquipVO();
				equipVo.id = goodsInfo.id;
				equipVo.basicId = goodsInfo.goods_id;
				equipVo.name = goodsInfo.name;
				equipVo.initProperties();
				goodsList.Add(equipVo);
			}
			
			int index = 0;
			foreach (GoodsInfo goodsInfo in list)
			{
				equipVo = new EquipVO();
				equipVo.id = goodsInfo.id;
				equipVo.basicId = goodsInfo.goods_id;
				equipVo.name = goodsInfo.name;
				equipVo.initProperties();
				goodsList.Add(equipVo);
				
				GameObject itembg =ResourcesManager.Instance.InstantiateHUDObject("WeaponListItem");
				Transform item=itembg.transform;
				item.gameObject.AddComponent<UIDragScrollView>().scrollView=WeaponScroll;
				item.parent = ListContent.transform;
				item.localPosition = new Vector3(0, 0, 0);
				item.localScale = Vector3.one;
				
				updateItem(item.gameObject, equipVo);
				
				// The first row starts highlighted and selected, so the info panel is filled as
				// soon as the window opens.
				if (index == 0)
				{
					selectItem = item.transform.FindChild("selectbg").GetComponent<UISprite>();
					TweenAlpha.Begin(selectItem.gameObject, 0.4f, 1f);
					SelectEquip(item.gameObject);
				}
				index ++;
			}
			
			// Lays the table out again, because every row is first placed at the origin.
			ListContent.repositionNow = true;
			WeaponScroll.ResetPosition();
			
		}

		private void updateItem (GameObject itemGo, EquipVO item)
		{
			Transform tran = itemGo.transform;

			BralaVio.FightCorpse.Utils.EquipUtils.ShowStar (tran, item);
			UITexture iconTexture = null;
			UILabel txtName = null;
			UILabel txtID = null;
			UILabel txtQiangHua = null;
			UILabel txtEWeapon = null;
			UIButton btn = null;
			GameObject wupin = null;
			GameObject icon_notice = null;

			btn = tran.GetComponent<UIButton>();
			iconTexture = tran.FindChild("icon").GetComponent<UITexture>();
			txtName = tran.FindChild("labName").GetComponent<UILabel>();
			txtEWeapon = tran.FindChild("labEquip").GetComponent<UILabel>();
			txtQiangHua = tran.FindChild("labStrenNum").GetComponent<UILabel>();
			txtID = tran.FindChild("labID").GetComponent<UILabel>();
			icon_notice = tran.FindChild("notice").gameObject;
			icon_notice.SetActive(false);
			
			Transform tPlus = tran.FindChild("btnPluse");
			if(tPlus!=null){
				wupin=tPlus.gameObject;
				wupin.SetActive(false);
			}
			
			// Clears the row first. A null item leaves a blank row with its button disabled and no
			// click handler.
			txtID.text = string.Empty;
			txtName.text = string.Empty;
			txtEWeapon.text = string.Empty;
			iconTexture.mainTexture = null;
			tran.GetComponent<UIEventListener>().onClick = null;
			btn.enabled = false;
			
			if (item != null) {
				// SelectEquip and RefReshData later read this id back from the label.
				txtID.text = item.id.ToString ();
				iconTexture.mainTexture = item.basic.goodsIcon ();
				txtName.text = item.basic.goods_name;
				if (item.location == 1)
					txtEWeapon.text = "E";
				
				if(item.CanStren() && item.stren_num>0)
					txtQiangHua.text=item.stren_num.ToString();
				
				btn.enabled = true;
				btn.tweenTarget = iconTexture.gameObject;
				btn.defaultColor = Color.white;
				tran.GetComponent<UIEventListener>().onClick = SelectEquip;
				
				bool bookUpgrade = NoticeManager.Instance.CheckEquipUpGrade(item.id);
				icon_notice.SetActive(bookUpgrade);
				// Only filled rows are tracked, so RefReshData never parses an empty id label.
				itemGoList.Add(itemGo);
			}
		}
		
		private EquipVO GetWeaponById(int id)
		{
 			// Returns the first entry whose id matches, or null if none does.
 			foreach (EquipVO wVo in goodsList)
 			{
				if (wVo != null && wVo.id == id)
					return wVo;
			}

			return null;
		}

		public void SelectEquip(GameObject go)
		{
			//判断是否选中空白表格
			Transform idGo = go.transform.FindChild("labID");
			int id = int.Parse(idGo.gameObject.GetComponent<UILabel>().text);
			// An id of -1 marks a blank cell and is ignored. Any label that is not a number throws
			// in int.Parse.
			if (id != -1)
			{
				if (selectItem != null)
				{
					// A zero-duration fade hides the previous highlight at once.
					TweenAlpha.Begin(selectItem.gameObject, 0f, 0f);
				}

				selectItem = go.transform.FindChild("selectbg").GetComponent<UISprite>();
				TweenAlpha.Begin(selectItem.gameObject, 0.4f, 1f);

				weaponVo = GetWeaponById(id);
				equipInfoPanel.ShowTipMsg(weaponVo,WeaponTip.TYPE_FOR_STREN);
				// The panel's action calls OnSelectItem, which uses the weaponVo chosen here.
				equipInfoPanel.OnSelectItemDelegateEvent = OnSelectItem;
			}
		}

		private void OnSelectItem()
		{
			if (weaponVo != null)
			{
				// Items below EquipManager.MAX_STRAN_LEVEL open the strengthen window. Any other
				// item only shows an alert.
				if(weaponVo.level < EquipManager.MAX_STRAN_LEVEL){
					StrengthenWindow sWin = ShowWindow("StrengthenWindow").GetComponent<StrengthenWindow>();
					sWin.fromType = 1;
					sWin.ShowEquipInfo(weaponVo);
				}else{
					AlertMessageTip(LanguageManager.Instance.GetValueByKey("REACH_MAX_STRAN_LEVEL"));
				}
			}
		}

		private void OnReceiveServerData(int cmd, BaseCommand data)
		{

			switch (cmd)
			{
			case 15062:
			case Command.SCMD_30014:
				RefReshData();
				break;
			}
		}
		
		private void RefReshData(){	
			foreach(GameObject itemGo in itemGoList){
				int itemId= int.Parse(itemGo.transform.FindChild("labID").GetComponent<UILabel>().text);
				GameObject icon_notice = itemGo.transform.FindChild("notice").gameObject;
				icon_notice.SetActive(false);
				bool bookUpgrade = NoticeManager.Instance.CheckEquipUpGrade(itemId);
				icon_notice.SetActive(bookUpgrade);
				
				GoodsInfo goodsInfo=GoodsListManage.Instance.getGoodsInfo(itemId);
				// The strength label is updated only when the count is above zero, so a count that
				// falls to zero keeps its old text.
				if(goodsInfo.stren_num>0){
				   itemGo.transform.FindChild("labStrenNum").GetComponent<UILabel>().text=goodsInfo.stren_num.ToString();
				}
			}
			#region 显示装备详情界面的信息
			
			// selectbg is a child of the row, so its parent is the row itself. Reselecting it
			// re-reads the data into the info panel.
			if(selectItem!=null)
				SelectEquip(selectItem.transform.parent.gameObject);
			
			#endregion
		}
		
		public override void OnClose(GameObject button)
		{
			NetManager.Instance.OnReceiveServerData-=new ReceiveNetWorkData(OnReceiveServerData);	
			(SceneManager.Instance.CurrentSence as HomeScene).PlayPosition(false);
			base.OnClose(button);
		}
	}
}
