// 武器显示

using UnityEngine;

using BrateLix.Resources;
using BrateLix;
using BralaVio.FightCorpse.VO.Equip;
using BralaVio.FightCorpse.Utils;
using BralaVio.FightCorpse.Configs;

namespace BralaVio.FightCorpse.HUD.Windows
{
	public class WeaponShow : GameBehaviour {

		private GameObject weapon = null;
		private Transform item = null;
		/// <summary>
		/// Holder of the current model. Change, OnDrag and RotateWeapon use it, so ShowWeapon must
		/// run first.
		/// </summary>
		private Transform boxTrans = null;
		private GameObject  box = null;

		public override void OnAwake()
		{
			base.OnAwake();
		}

		/// <summary>
		///  显示武器模型
		/// </summary>
		/// <param name="vo">武器vo类.</param>
		public  void ShowWeapon(EquipVO vo)
		{
			// The old model is destroyed before a new holder is built, so one weapon shows at a
			// time.
			if(weapon != null)
			{
				GameObject.Destroy(weapon);
			}
			if(box != null)
			{
				GameObject.Destroy(box);
			}
			box = new GameObject();
			boxTrans = box.transform;
			// The model is built under the holder before parenting, then moved to the GUI layer,
			// turned 180 degrees about Y, and set to a fixed position and scale.
			WeaponUtils.GetWeaponByVO(vo , boxTrans);
			boxTrans.parent = this.transform;	
			NGUITools.SetChildLayer(boxTrans.transform, LayerType.LayerGUI);
			boxTrans.Rotate(0, 180, 0);		
			boxTrans.localPosition = new Vector3(270,42,-250);
			boxTrans.localScale = new Vector3(450, 450, 450);
		}



		/// <summary>
		/// Same steps with a position and scale from the caller. The holder is returned so the
		/// caller can adjust it further.
		/// </summary>
		public  GameObject ShowWeapon(EquipVO vo , Vector3 pos , Vector3 scale)
		{
			if(weapon != null)
			{
				GameObject.Destroy(weapon);
			}
			if(box != null)
			{
				GameObject.Destroy(box);
			}
			box = new GameObject();
			boxTrans = box.transform;
			WeaponUtils.GetWeaponByVO(vo , boxTrans);
			boxTrans.parent = this.transform;
			NGUITools.SetChildLayer(boxTrans.transform, LayerType.LayerGUI);
			boxTrans.Rotate(0, 180, 0);		
			boxTrans.localPosition = pos;
			boxTrans.localScale = scale;	
			return box;

		}

		/// <summary>
		/// 显示武器的换装配件
		/// </summary>
		/// <param name="type">Type.(muffle: 0, flash：1, broach: 2, sling: 3, stock: 4, guard: 5).</param>
		/// <param name="modelId">Model identifier.</param>
		/// <param name="texture">Texture.</param>
		public void Change(int type, string modelId, string texture)
		{	
			// Type 0 maps to buttstock, 1 to finderAdapter, 2 to sagging, 3 to clip, 4 to muffier
			// and 5 to guardTimber. Any other type or a missing child leaves item null and changes
			// nothing.
			item=null;
			switch(type)
			{
			case 4:
				item = boxTrans.FindChild("muffier");				
				break;
			case 1:			
				item = boxTrans.FindChild("finderAdapter");	
				break;
			case 3:
				item = boxTrans.FindChild("clip");
				break;
			case 0:
				item = boxTrans.FindChild("buttstock");
				break;
			case 5:
				item = boxTrans.FindChild("guardTimber");
				break;
			case 2:
				item = boxTrans.FindChild("sagging");
				break;
			default:
				break;
			}		
			if(item)
			{
				// The new part takes the placeholder's name, position, rotation and scale, so a
				// later Change of the same type finds it again.
				GameObject itemObj = ResourcesManager.Instance.InstantiateWeapon(modelId,Vector3.zero);
				if (itemObj)
				{	
					Transform itemTrans = itemObj.transform;
					itemTrans.name = item.name;
					NGUITools.SetLayer (itemObj , LayerType.LayerGUI);
                    itemTrans.parent = boxTrans;
					itemTrans.position = item.position;
					itemTrans.rotation = item.rotation;					
					itemTrans.localScale = item.localScale;
					
					MeshRenderer re=itemObj.GetComponent<MeshRenderer>();
					// Falls back to the first child MeshRenderer when the root has none.
					if (re == null)
                        re = itemObj.GetComponentInChildren<MeshRenderer>();
                    re.useLightProbes = false;
                    re.castShadows = false;
                    re.receiveShadows = false;
					// An empty texture name keeps the model's own texture. The colour is reset to
					// white either way.
					if (texture!= string.Empty)
					{
                        re.material.mainTexture = ResourcesManager.Instance.LoadTexture("Weapon/" + texture);
					}
					re.material.color = Color.white;				
				}
				
				// Unparenting removes the placeholder from the hierarchy at once, before Destroy
				// finishes at frame end. This happens even if the part failed to load.
				item.parent=null;
				Destroy(item.gameObject);
			}
		}
        public void OnDrag(Vector2 delta)
        {
            // Turns the model about its own up axis, one degree per unit of negative delta.x.
            boxTrans.transform.Rotate(Vector3.up, -delta.x, Space.Self);
        }
        
		public void RotateWeapon()
		{
			// Restores the 180 degree Y rotation that ShowWeapon sets, undoing any drags.
			boxTrans.localRotation = Quaternion.Euler(0, 180f, 0f);
		}

	}
	
}
