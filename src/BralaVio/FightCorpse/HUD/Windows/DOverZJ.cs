/*
 * Shows a package offer whose first item is a weapon, previewed as a rotatable 3D model with
 * summed stats, star effects and skills, with the other items listed in slots, and lets the player
 * buy or claim it. OnStart sets the labels from GiftManager flags and subscribes to server
 * replies. It then runs InitUI either at once, when DropItem was assigned beforehand, or later
 * from OnShowAnimationEnd. InitUI fills the shared cCMD30005 request with the try-weapon parts and
 * skills. A click goes through an optional payment check to SubmitHandler, which sends command
 * 30005. The reply handler then closes the window, and OnClose removes the subscription and
 * resumes the scene AI.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.Configs;
using BralaVio.FightCorpse.Main;
using BralaVio.FightCorpse.Scene;
using BralaVio.FightCorpse.VO.drop;
using BralaVio.FightCorpse.VO.Equip;
using BrateLix.HUD;
using BrateLix.HUD.Windows;
using BrateLix.Local;
using BrateLix.Net.Command;
using BrateLix.Resources;
using BrateLix.Scene;
using BrateLix.Scene.BackPack;
using BrateLix.Scene.Skill;
using BrateLix.Scene.VO.BackPack;
using BrateLix.Scene.VO.Skill;
using BralaVio.FightCorpse.Audio;
using BralaVio.FightCorpse.Utils;
using BrateLix.Net;

namespace BralaVio.FightCorpse.HUD.Windows
{
	public class DOverZJ :BaseWindow
	{

        public GameObject sprKuGo;

		public GameObject btnPay;

		public GameObject goHand;

		public GameObject labMsg;

		public GameObject gun;

		public GameObject gun_other;

		public GameObject labPay;

		public GameObject labGet;

		public GameObject spOwned;

		public GameObject spRecommand;

		public GameObject goodsList;

		public GameObject qinahuacg_cg;

		/// <summary>
		/// Added to the gun object in InitUI; until then OnWeaponDrag ignores drags.
		/// </summary>
		private WeaponShow weaponShowBox;

		public UILabel labMessge;

		public UILabel labMessge2;

		public UILabel[] WeapoProArr;

		public UILabel labWeaponName;

		public GameObject newStarCotent;

		/// <summary>
		/// If a caller sets this before OnStart, the UI is built immediately with a notice;
		/// otherwise OnStart creates a drop. items[0] is always treated as the weapon, and later
		/// items fill DaoJuList.
		/// </summary>
		public DropVO DropItem;

		public GameObject skillContent;

		public GameObject[] skillArr;

		public GameObject[] DaoJuList;

		private const int dropId = 10014;

		private SkillInfoTip skillInfoTip;

		/// <summary>
		/// Star of the first item; ShowStart spawns one star effect per point, and the attached
		/// parts are rated two stars lower.
		/// </summary>
		private int weaponStar;

		/// <summary>
		/// Count of star effects spawned so far; it is only ever incremented.
		/// </summary>
		private int curStarIndex;

		/// <summary>
		/// Chosen in OnStart: true builds the UI after the show animation with timed tweens, false
		/// builds and shows everything instantly.
		/// </summary>
		private bool isShowAnimation;

		public bool isEquip = false;

		/// <summary>
		/// Set by InitUI from the local drop and sent in SubmitHandler; it stays empty if a submit
		/// happens before InitUI has run.
		/// </summary>
		private string code = string.Empty;

		/// <summary>
		/// One request object is reused: InitUI fills parts and skills, and SubmitHandler adds
		/// code, price and the equip flag.
		/// </summary>
		private CCMD30005 cCMD30005 = new CCMD30005();

		public override void OnStart()
		{
			GameObject num_go = this.transform.Find("Num/Num1").gameObject;
			GameObject num_go2 = this.transform.Find("Num/Num2").gameObject;
			GameObject num_go3 = this.transform.Find("Num/Num3").gameObject;
			GameObject num_go4 = this.transform.Find("Num/Num4").gameObject;
			GameObject num_go5 = this.transform.Find("Num/Num5").gameObject;
			// Each of the five labels gets the character at its position, or empty text when the
			// string is too short; for example "482" gives "4", "8", "2", "", "".
			string str = SDK.Reference.GiftManager.Instance.GetSecretNum();
			if (num_go != null)
			{
				num_go.GetComponent<UILabel>().text = ((str.Length < 1) ? string.Empty : str.Substring(0, 1));
			}
			if (num_go2 != null)
			{
				num_go2.GetComponent<UILabel>().text = ((str.Length < 2) ? string.Empty : str.Substring(1, 1));
			}
			if (num_go3 != null)
			{
				num_go3.GetComponent<UILabel>().text = ((str.Length < 3) ? string.Empty : str.Substring(2, 1));
			}
			if (num_go4 != null)
			{
				num_go4.GetComponent<UILabel>().text = ((str.Length < 4) ? string.Empty : str.Substring(3, 1));
			}
			if (num_go5 != null)
			{
				num_go5.GetComponent<UILabel>().text = ((str.Length < 5) ? string.Empty : str.Substring(4, 1));
			}
			this.labPay.GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LIBAO_BUY_LAB");
			GameMain main = (GameMain)MainManager.Instance;
			// Alternate buy text also dims the message texture to 0.4 alpha and makes the close
			// button half transparent.
			if (main.GetBuyText())
			{
				this.labPay.GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LIBAO_BUY_LAB_2");
				this.labMsg.GetComponent<UITexture>().alpha = 0.4f;
				base.closeBtn.GetComponent<UIButton>().defaultColor = new Color(1f, 1f, 1f, 0.5f);
			}
			this.labGet.GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LIBAO_GET_LAB");
			this.btnPay.AddComponent<UIEventListener>().onClick = this.OnClickHandler;
			// The returned value is used as a uniform scale for the message object.
			float num = SDK.Reference.GiftManager.Instance.ShowHighPrice();
			if (this.labMsg != null)
			{
				this.labMsg.transform.localScale = new Vector3(num, num, num);
			}
			// In half-screen mode the pay button's hit area is widened to 1280 by 670 units around
			// an offset center.
			if (SDK.Reference.GiftManager.Instance.GetHalfscreen())
			{
				BoxCollider component = this.btnPay.GetComponent<BoxCollider>();
				if (component != null)
				{
					component.center = new Vector3(-186f, 48f, 0f);
					component.size = new Vector3(1280f, 670f, 0f);
				}
			}
			// Both stay hidden until InitUI decides whether the weapon is already owned.
			this.btnPay.SetActive(false);
			this.goHand.SetActive(false);
			NetManager instance = NetManager.Instance;
			// OnClose removes this same handler; without that removal, replies would still reach
			// this window after it closes.
			instance.OnReceiveServerData = (ReceiveNetWorkData)Delegate.Combine(instance.OnReceiveServerData, new ReceiveNetWorkData(this.OnReceiveServerData));
			base.OnStart();
			if (this.qinahuacg_cg != null)
			{
				this.SetEeffctRenderQueue(this.qinahuacg_cg.transform.parent.gameObject);
			}
			Vector3 localPosition = base.transform.localPosition;
			localPosition.z = -600f;
			base.transform.localPosition = localPosition;
			// AI stays stopped while the window is open, and OnClose restarts it with false.
			SceneManager.Instance.CurrentSence.StopAllAI(true);
			TweenAlpha.Begin(this.bgmask, 0f, 0.8f);
			// Without a preset drop, one is generated and the UI waits for the show animation to
			// end.
			if (this.DropItem == null)
			{
				this.DropItem = DropUtils.GetDropVO(10014, 30);
				if (this.labMessge != null)
				{
					this.labMessge.gameObject.SetActive(false);
					this.labMessge.text = string.Empty;
				}
				this.isShowAnimation = true;
			}
			else
			{
				if (this.labMessge != null)
				{
					this.labMessge.gameObject.SetActive(true);
					this.labMessge.text = LanguageManager.Instance.GetValueByKey("DELETE_TRY_WEAPON");
				}
				this.isShowAnimation = false;
				this.InitUI();
			}
			SceneManager.Instance.CurrentSence.StopAllAI(true);
		}

		public override void OnShowAnimationEnd()
		{
			base.OnShowAnimationEnd();
			if (this.isShowAnimation)
			{
				this.InitUI();
			}
		}

		/// <summary>
		/// Requires a non-empty DropItem.items and at least items.Count - 1 entries in DaoJuList.
		/// The drop code is made before the weapon data, because both the submit and the preview
		/// depend on them.
		/// </summary>
		private void InitUI()
		{
			if (this.sprKuGo != null)
			{
				this.sprKuGo.SetActive(false);
			}
			if (SDK.Reference.GiftManager.Instance.ShowPrice())
			{
				this.labMsg.SetActive(true);
			}
			else
			{
				this.labMsg.SetActive(false);
			}
			if (SDK.Reference.GiftManager.Instance.ShowButton())
			{
				this.labGet.SetActive(false);
				this.labPay.SetActive(true);
			}
			else
			{
				this.labGet.SetActive(true);
				this.labPay.SetActive(false);
				this.labMsg.GetComponent<UITexture>().alpha = 0.4f;
				base.closeBtn.GetComponent<UIButton>().defaultColor = new Color(1f, 1f, 1f, 0.5f);
			}
			// Notifies the gift system of the offer using the drop's payid.
			SDK.Reference.GiftManager.Instance.OpenGiftView(this.DropItem.payid);
			if (this.labMessge2 == null)
			{
				this.newStarCotent.transform.localScale = Vector3.one * 250f;
			}
			else
			{
				this.newStarCotent.transform.localScale = Vector3.one * 200f;
			}
			List<int> list = new List<int>();
			foreach (ItemVO current in this.DropItem.items)
			{
				list.Add(current.id);
			}
			// Registers the drop locally from its item ids; the returned value becomes the code
			// sent to the server on submit.
			this.code = LocalManager.Instance.MakeLocalDrop(10014, list).ToString();
			ItemVO itemVO = this.DropItem.items[0];
			// The generated parts and skills are copied into the request, so the server receives
			// the same configuration the preview shows.
			SCMD30012 sCMD = LocalManager.Instance.MakeTryWeapon(itemVO.goods_id);
			this.cCMD30005.partList = sCMD.partList;
			this.cCMD30005.skillIdList = sCMD.skillIdList;
			this.weaponStar = itemVO.star;
			EquipVO equipVO = EquipUtils.CalculateEquipProperties(itemVO.goods_id, this.weaponStar);
			// Index 0 is skipped because it is the weapon, so item i fills slot i - 1; three items
			// fill slots 0 and 1. Each slot's name holds the goods id.
			for (int i = 0; i < this.DropItem.items.Count; i++)
			{
				ItemVO itemVO2 = this.DropItem.items[i];
				if (i > 0)
				{
					this.DaoJuList[i - 1].transform.FindChild("icon").GetComponent<UITexture>().mainTexture = ResourcesManager.Instance.LoadGoodsIcon(itemVO2.icon);
					this.DaoJuList[i - 1].transform.FindChild("labCount").GetComponent<UILabel>().text = "x" + itemVO2.num;
					this.DaoJuList[i - 1].name = itemVO2.goods_id.ToString();
					this.DaoJuList[i - 1].AddComponent<UIEventListener>().onClick = new UIEventListener.VoidDelegate(this.ShowGoodsInfo);
				}
			}
			// Each part is rated at weaponStar - 2 (a 5-star weapon uses 3-star parts) and its
			// stats are added to the weapon. Subtypes 0 to 5 also record the part as an attachment
			// id for the model, while other subtypes only add stats.
			for (int j = 0; j < sCMD.partList.Count; j++)
			{
				int num = sCMD.partList[j];
				EquipVO equipVO2 = EquipUtils.CalculateEquipProperties(num, this.weaponStar - 2);
				if (equipVO2 != null)
				{
					equipVO.attack += equipVO2.attack;
					equipVO.hit += equipVO2.hit;
					equipVO.crit += equipVO2.crit;
					equipVO.att_distan += equipVO2.att_distan;
					equipVO.weapon_speed += equipVO2.weapon_speed;
					equipVO.bullet_num += equipVO2.bullet_num;
				}
				GoodsBasic basicGood = GoodsListManage.Instance.getBasicGood(num);
				switch (basicGood.subtype)
				{
				case 0:
					equipVO.buttstockId = num;
					break;
				case 1:
					equipVO.finderAdapterId = num;
					break;
				case 2:
					equipVO.saggingId = num;
					break;
				case 3:
					equipVO.cartridgeId = num;
					break;
				case 4:
					equipVO.mufflerId = num;
					break;
				case 5:
					equipVO.guardTimberId = num;
					break;
				}
			}
			this.weaponShowBox = this.gun.AddComponent<WeaponShow>();
			// The model is rotated to face the camera, and one model id gets its own position
			// offset.
			GameObject gameObject = this.weaponShowBox.ShowWeapon(equipVO, new Vector3(0f, 0f, -250f), Vector3.one);
			gameObject.transform.localRotation = Quaternion.Euler(-90f, -180f, 0f);
			if (equipVO.modelId == "020200")
			{
				gameObject.transform.localPosition = new Vector3(-40f, -50f, 0f);
			}
			else
			{
				gameObject.transform.localPosition = new Vector3(-20f, -15f, 0f);
			}
			GameObject gameObject2 = gameObject.transform.FindChild("gunBody").gameObject;
			// The gun body swings between 0 and 359 degrees over 5 seconds in ping-pong mode.
			TweenRotation tweenRotation = TweenRotation.Begin(gameObject2, 5f, Quaternion.Euler(0f, 0f, 359f));
			tweenRotation.style = UITweener.Style.PingPong;
			this.labWeaponName.text = equipVO.basic.goods_name;
			// Index k picks which stat each label shows, using NGUI color markup [66ff00]...[-].
			// Slot 4 formats weapon_speed through MakeEquipPropertyValue and appends a unit text,
			// and labels past index 5 are left unchanged.
			for (int k = 0; k < this.WeapoProArr.Length; k++)
			{
				switch (k)
				{
				case 0:
					this.WeapoProArr[k].text = string.Concat(new object[]
					{
						LanguageManager.Instance.GetValueByKey("LABEL21"),
						":[66ff00]",
						equipVO.attack,
						"[-]"
					});
					break;
				case 1:
					this.WeapoProArr[k].text = string.Concat(new object[]
					{
						LanguageManager.Instance.GetValueByKey("LABEL24"),
						":[66ff00]",
						equipVO.hit,
						"[-]"
					});
					break;
				case 2:
					this.WeapoProArr[k].text = string.Concat(new object[]
					{
						LanguageManager.Instance.GetValueByKey("LABEL26"),
						":[66ff00]",
						equipVO.crit,
						"[-]"
					});
					break;
				case 3:
					this.WeapoProArr[k].text = string.Concat(new object[]
					{
						LanguageManager.Instance.GetValueByKey("SHE_CHENG"),
						":[66ff00]",
						equipVO.att_distan,
						"[-]"
					});
					break;
				case 4:
				{
					StringBuilder stringBuilder = new StringBuilder();
					stringBuilder.Append(LanguageManager.Instance.GetValueByKey("SHE_SHU"));
					stringBuilder.Append(" :[66ff00]");
					string str = EquipUtils.MakeEquipPropertyValue(equipVO.weapon_speed, false);
					stringBuilder.Append(str);
					stringBuilder.Append(LanguageManager.Instance.GetValueByKey("SHE_SHU_DANWEI") + "[-]");
					this.WeapoProArr[k].text = stringBuilder.ToString();
					break;
				}
				case 5:
					this.WeapoProArr[k].text = string.Concat(new object[]
					{
						LanguageManager.Instance.GetValueByKey("LABEL30"),
						":[66ff00]",
						equipVO.bullet_num,
						"[-]"
					});
					break;
				}
			}
			// The gun must already carry a UIEventListener, because this line only assigns onDrag.
			this.gun.GetComponent<UIEventListener>().onDrag = new UIEventListener.VectorDelegate(this.OnWeaponDrag);
			Transform transform = null;
			// The first skillIdList.Count slots get an icon, the skill id in labID and a press
			// handler; the remaining slots are cleared so presses on them do nothing.
			for (int l = 0; l < this.skillArr.Length; l++)
			{
				transform = this.skillArr[l].transform;
				if (l < sCMD.skillIdList.Count)
				{
					SkillVo skillVOByTypeId = SkillManager.Instance.GetSkillVOByTypeId(sCMD.skillIdList[l]);
					transform.FindChild("icon").GetComponent<UITexture>().mainTexture = ResourcesManager.Instance.LoadSkillIcon(skillVOByTypeId.icon);
					transform.FindChild("labID").GetComponent<UILabel>().text = string.Empty + skillVOByTypeId.skill_id;
					transform.gameObject.GetComponent<UIEventListener>().onPress = new UIEventListener.BoolDelegate(this.OnSkillPress);
				}
				else
				{
					transform.FindChild("icon").GetComponent<UITexture>().mainTexture = null;
					transform.gameObject.GetComponent<UIEventListener>().onPress = null;
				}
			}
			// The animated path scales the model to 550 over 0.3 s and starts the stars after the
			// same delay; the other path does both at once.
			if (this.isShowAnimation)
			{
				TweenScale.Begin(gameObject, 0.3f, new Vector3(550f, 550f, 550f));
				base.Invoke("ShowStart", 0.3f);
			}
			else
			{
				TweenScale.Begin(gameObject, 0f, new Vector3(550f, 550f, 550f));
				this.ShowStart();
			}
			// If the player already owns this goods type at this star, an owned marker replaces
			// the pay button and recommendation.
			GoodsInfo oneTypeGoodsAndStar = GoodsListManage.Instance.getOneTypeGoodsAndStar(equipVO.basicId, this.weaponStar);
			if (oneTypeGoodsAndStar != null)
			{
				this.btnPay.SetActive(false);
				this.goHand.SetActive(false);
				if (this.spRecommand != null)
				{
					this.spRecommand.SetActive(false);
				}
				this.spOwned.SetActive(true);
			}
			else
			{
				this.btnPay.SetActive(true);
				this.goHand.SetActive(true);
			}
			this.SetEeffctRenderQueue(base.gameObject);
		}

		/// <summary>
		/// A positive price stores the price on SceneManager and runs the payment check with
		/// SubmitHandler as its callback; a price of 0 or below submits directly.
		/// </summary>
		public void OnClickHandler(GameObject go)
		{
			if (this.DropItem.price > 0f)
			{
				SceneManager.Instance.price = this.DropItem.price;
				SceneManager.Instance.CurrentSence.PayMentCheck(this.DropItem.payid, new DelegateEvent(this.SubmitHandler));
			}
			else
			{
				this.SubmitHandler();
			}
		}

		/// <summary>
		/// Always requests equipping on the server, whatever the isEquip field holds.
		/// </summary>
		private void SubmitHandler()
		{
			this.cCMD30005.code = this.code;
			this.cCMD30005.price = this.DropItem.price.ToString();
			this.cCMD30005.isEquip = true;
			this.SendDataToServer(30005, this.cCMD30005);
		}

		/// <summary>
		/// Reacts only to command 30005. A success tip and sound play when any goods arrived, and
		/// the home scene (type 0) switches the player to the weapon. OnCloseEvent is cleared
		/// before Close, so only OnOKEvent fires on this path.
		/// </summary>
		private void OnReceiveServerData(int cmd, BaseCommand data)
		{
			if (cmd == 30005)
			{
				if (data.gotGoodsDic.Values.Count > 0)
				{
					base.AlertMessageTip(LanguageManager.Instance.GetValueByKey("BUY_GOODS_SUCCESS"));
					AudioManager.Instance.PlaySound(SoundsManager.Instance.GetAudioVoById(1139), HUDManager.mRoot.gameObject);
				}
				if (SceneManager.Instance.CurrentSence.SceneType == 0)
				{
					((HomeScene)SceneManager.Instance.CurrentSence).ChangePlayerWeapon(this.DropItem.items[0].goods_id);
				}
				LocalManager.Instance.SaveGetLiBao(10014);
				if (this.OnOKEvent != null)
				{
					this.OnOKEvent();
				}
				this.OnCloseEvent = null;
				this.Close();
			}
		}

		/// <summary>
		/// A press parses the skill id from labID, which InitUI fills only for active slots, and
		/// replaces any open tip. A release closes the tip.
		/// </summary>
		public void OnSkillPress(GameObject go, bool isPressed)
		{
			if (isPressed)
			{
				if (this.skillInfoTip != null)
				{
					this.skillInfoTip.OnClose(null);
					this.skillInfoTip = null;
				}
				string text = go.transform.FindChild("labID").GetComponent<UILabel>().text;
				int num = int.Parse(text);
				SkillVo skillVOByTypeId = SkillManager.Instance.GetSkillVOByTypeId(num);
				GameObject gameObject = base.ShowWindow("SkillInfoTip");
				this.skillInfoTip = gameObject.GetComponent<SkillInfoTip>();
				this.skillInfoTip.SetData(skillVOByTypeId);
				this.skillInfoTip.transform.localPosition = new Vector3(50f, -220f, -500f);
				NGUITools.BringForward(gameObject);
			}
			else if (this.skillInfoTip != null)
			{
				this.skillInfoTip.OnClose(null);
				this.skillInfoTip = null;
			}
		}

		/// <summary>
		/// Each call adds one star until curStarIndex reaches weaponStar, spaced 0.27 apart on x;
		/// star 3 sits at x 0.54. With animation, stars appear every 0.2 s through Invoke; without
		/// it, recursion places them all in one call.
		/// </summary>
		private void ShowStart()
		{
			if (this.curStarIndex < this.weaponStar)
			{
				this.curStarIndex++;
				GameObject gameObject = ResourcesManager.Instance.InstantiateEffect("QHxingxing", Vector3.zero);
				NGUITools.SetLayer(gameObject, LayerType.LayerUIEffect);
				NGUITools.SetChildLayer(gameObject.transform, LayerType.LayerUIEffect);
				gameObject.transform.parent = this.newStarCotent.transform;
				gameObject.transform.localScale = Vector3.one;
				gameObject.transform.localPosition = new Vector3(0.27f * (float)(this.curStarIndex - 1), 0.5f, 0f);
				this.SetEeffctRenderQueue(gameObject);
				if (this.isShowAnimation)
				{
					base.Invoke("ShowStart", 0.2f);
				}
				else
				{
					this.ShowStart();
				}
			}
		}

		private void ShowGoodsInfo(GameObject button)
		{
		}

		/// <summary>
		/// Forwards drag deltas so the player can turn the preview model.
		/// </summary>
		private void OnWeaponDrag(GameObject go, Vector2 delta)
		{
			if (this.weaponShowBox)
			{
				this.weaponShowBox.OnDrag(delta);
			}
		}

		/// <summary>
		/// When the gift system asks for payment on cancel, a second check runs with payid + 100
		/// ("501" becomes "601"), which requires a numeric payid. After that the reply handler is
		/// removed, the stars are destroyed and the AI resumes before the base close.
		/// </summary>
		public override void OnClose(GameObject button)
        {
            if (SDK.Reference.GiftManager.Instance.IsPaymentForCancel())
            {
                int num = int.Parse(this.DropItem.payid);
                num += 100;
                SceneManager.Instance.CurrentSence.PayMentCheck(num.ToString(), new DelegateEvent(this.SubmitHandler));
            }
			NetManager instance = NetManager.Instance;
			instance.OnReceiveServerData = (ReceiveNetWorkData)Delegate.Remove(instance.OnReceiveServerData, new ReceiveNetWorkData(this.OnReceiveServerData));
			if (this.newStarCotent != null)
			{
				UnityEngine.Object.Destroy(this.newStarCotent);
			}
			SceneManager.Instance.CurrentSence.StopAllAI(false);
			if (SceneManager.Instance.CurrentSence.SceneType == 0)
			{
				HomeScene homeScene = (HomeScene)SceneManager.Instance.CurrentSence;
				homeScene.PlayPosition(false);
			}
			base.OnClose(button);
		}
	}
}
