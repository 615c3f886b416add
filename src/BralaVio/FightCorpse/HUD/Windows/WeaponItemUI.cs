/*
 * Fills one list entry with an equipment item's icon, name, id and colour sprite, and forwards
 * clicks on it to DelegateBagWindow. OnAwake caches the child widgets by name, so reFlush must
 * come after it; reFlush stores the item and click flag, and update then redraws the entry.
 */
using UnityEngine;
using BrateLix;
using BralaVio.FightCorpse.HUD.DelegateClass;
using BrateLix.Scene.VO.BackPack;

namespace BralaVio.FightCorpse.HUD.Windows
{
	public class WeaponItemUI : GameBehaviour
	{
		//  ItemUI dom元素
		private Transform trans;
		private UITexture icon;
		private UILabel txtName;
		private UILabel txtId;
		private UISprite sprColor;
		
		private BralaVio.FightCorpse.VO.Equip.EquipVO _equip;
		
		private bool _isclick;
		
		private Color _color;
		private GoodsBasic basic;
		
		public override void OnAwake()
		{
			base.OnAwake ();
			trans = transform;
			icon = trans.FindChild ("icon").GetComponent<UITexture>();
			txtName = trans.FindChild ("LabName").GetComponent<UILabel>();
			txtId = trans.FindChild ("labID").GetComponent<UILabel>();
			sprColor = trans.FindChild ("color").GetComponent<UISprite>();
			
			_color = new Color ();
		}
		
		public BralaVio.FightCorpse.VO.Equip.EquipVO equip
		{
			get
			{
				return _equip;
			}
		}
		
		public void  reFlush(BralaVio.FightCorpse.VO.Equip.EquipVO vo)
		{
			reFlush (vo , true);
		}
		
		public void  reFlush(BralaVio.FightCorpse.VO.Equip.EquipVO vo , bool isClick)
		{
			_equip = vo;
			_isclick = isClick;
			update ();
		}
		
		private void update()
		{
			// With no item or no basic data, the widgets and the click handler keep their previous
			// state.
			if (_equip == null || _equip.basic == null) {
	            return;
	        }
			if (_isclick) {
	            // The entry's one listener is reused; a refresh with clicks off clears it.
	            UIEventListener.Get(trans.gameObject).onClick = OnClickHandler;
	        } else {
	            UIEventListener.Get(trans.gameObject).onClick = null;
	        }
	        basic = _equip.basic;
	        if (basic.color != 0) {
	            sprColor.color = color;
	        }
	        // The colour sprite is hidden for colour 0 and shown otherwise.
	        sprColor.enabled = !(basic.color == 0);
	        txtId.text = _equip.id.ToString();
	        txtName.text = basic.goods_name;
	        icon.mainTexture = basic.goodsIcon();
		}
		
		private void OnClickHandler(GameObject go)
		{
			// Passes the stored item, not the clicked object, to the bag window.
			DelegateBagWindow.Instance.RunClickItem(_equip);
		}
		
		private Color color
		{
			get
			{
				switch (basic.color) {
					case 1: return _color;
					case 2: return _color;
					case 3: return _color;
					case 4: return _color;
					case 5: return _color;
					default: return _color;
				}
			}
		}
	}
}
