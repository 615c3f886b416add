/*
 * Shows a drop box window listing three items, a five-character secret number spread over the Num1
 * to Num5 labels, and a get or pay button. OnStart sets up labels, colliders and listeners,
 * registers tClose with DropBoxDelegate and stops scene AI. The caller then passes a DropVO to
 * Show, which fills the texts and icons, builds the submit code and subscribes to server replies.
 * Getting the drop either runs the scene's payment check first or submits at once with command
 * 30005, and the reply closes the window. OnClose unregisters everything, may open one more drop
 * window depending on the map, and otherwise resumes AI.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using BralaVio.FightCorpse.Common;
using BralaVio.FightCorpse.Main;
using BralaVio.FightCorpse.Scene;
using BralaVio.FightCorpse.Utils;
using BralaVio.FightCorpse.VO.drop;
using BrateLix.HUD.Windows;
using BrateLix.Local;
using BrateLix.Net;
using BrateLix.Net.Command;
using BrateLix.Resources;
using BrateLix.Scene;
using SDK.Reference;

namespace BralaVio.FightCorpse.HUD.Windows
{
	/// <summary>
	/// 道具宝箱界面
	/// </summary>
	public class DropBoxWindow : BaseWindow
	{
		/// <summary>
		/// When set, closing the window shows the fight-over panel through FuBenEndTimerWin.
		/// </summary>
		public bool isSubmit = false;
		/// <summary>
		/// When set, closing on map 101 or 102 opens one more drop window; that window gets false,
		/// so the chain stops after one.
		/// </summary>
		public bool dropMore = false;
		/// <summary>
		/// When set, closing calls the home scene's PlayPosition(false).
		/// </summary>
		public bool isFromHome = false;
		public	UITexture item1;
		public	UITexture item2;
		public	UITexture item3;
		
		public	GameObject btnGet;
		public	GameObject btnClose;
		
		public	UILabel labTips;
		public	UILabel labMsg;
		public	UILabel labItem1;
		public	UILabel labItem2;
		public	UILabel labItem3;
		public  GameObject labPay;
		public  GameObject labGet;
		public 	GameObject sprKuGo;
		public  GameObject textPrice;
        public GameObject labFree;
		public GameObject giftFinger;
		
		private DropVO dropItem;
		/// <summary>
		/// Code sent with command 30005: the drop's serverKey, or a locally generated code when
		/// that key is empty.
		/// </summary>
		private string code = string.Empty;
		public GameObject qinahuacg_cg;
		
		public override void OnStart ()
		{
			//激活码
			GameObject go = transform.Find("Num/Num1").gameObject;
			GameObject go2 = transform.Find("Num/Num2").gameObject;
			GameObject go3 = transform.Find("Num/Num3").gameObject;
			GameObject go4 = transform.Find("Num/Num4").gameObject;
			GameObject go5 = transform.Find("Num/Num5").gameObject;
			// Each NumN label shows the Nth character of the secret number, or nothing when the
			// number is shorter; for example, a three-character key fills Num1 to Num3 and blanks
			// Num4 and Num5.
			string cdkey = GiftManager.Instance.GetSecretNum();
			if( go != null )
			{
				go.GetComponent<UILabel>().text = cdkey.Length < 1 ? string.Empty : cdkey.Substring(0,1);
			}
			if( go2 != null )
			{
				go2.GetComponent<UILabel>().text = cdkey.Length < 2 ? string.Empty : cdkey.Substring(1,1);
			}
			if( go3 != null )
			{
				go3.GetComponent<UILabel>().text = cdkey.Length < 3 ? string.Empty : cdkey.Substring(2,1);
			}
			if( go4 != null )
			{
				go4.GetComponent<UILabel>().text = cdkey.Length < 4 ? string.Empty : cdkey.Substring(3,1);
			}
			if( go5 != null )
			{
				go5.GetComponent<UILabel>().text = cdkey.Length < 5 ? string.Empty : cdkey.Substring(4,1);
			}
			btnGet.AddComponent<UIEventListener>().onClick = GetHandler;
            labPay.GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LIBAO_BUY_LAB");
            
            GameMain game = (GameMain)MainManager.Instance;
            // When GetBuyText is true, the pay label switches to LIBAO_BUY_LAB_2, the price
            // texture drops to 0.4 alpha and the close button to half opacity.
            if(game.GetBuyText())
            {
                labPay.GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LIBAO_BUY_LAB_2");
                textPrice.GetComponent<UITexture>().alpha = .4f;
				btnClose.GetComponent<UIButton>().defaultColor = new Color(1,1,1,0.5f);
            }
			labGet.GetComponent<UILabel>().text = LanguageManager.Instance.GetValueByKey("LIBAO_GET_LAB");
			
			// ShowHighPrice supplies a single factor used as a uniform scale for the price
			// graphic.
			float v = GiftManager.Instance.ShowHighPrice();
			if( textPrice != null ){
                textPrice.transform.localScale = new Vector3(v, v, v);
            }
			// In half-screen mode the Get button's collider is widened to 1280 by 670, centred at
			// (-186, 48), so taps over most of the window count as Get.
			if( GiftManager.Instance.GetHalfscreen() ){
				BoxCollider collider = btnGet.GetComponent<UnityEngine.BoxCollider>();
				if( collider != null ){
					collider.center = new Vector3(-186, 48,0);
					collider.size = new Vector3(1280,670,0);
				}
			}
            //礼包红点
            if(giftFinger != null){
                giftFinger.SetActive(GiftManager.Instance.ShowGiftFinger());
            }

            if (labFree != null)
            {
                labFree.SetActive(false);
            }

			if( btnClose != null ){
				btnClose.AddComponent<UIEventListener>().onClick = TOnClose;
			}
			// Registering tClose lets DropBoxDelegate.Run close every open drop window; OnClose
			// removes it again.
			DropBoxDelegate.Instance.Add(tClose);
			
			// Scene AI stays stopped while the window is open; OnClose resumes it unless it chains
			// another drop window.
			SceneManager.Instance.CurrentSence.StopAllAI(true);
			base.OnStart ();
			if( qinahuacg_cg != null ){
				SetEeffctRenderQueue(qinahuacg_cg.transform.parent.gameObject);
			}
			if( sprKuGo != null ){
				sprKuGo.SetActive(false);
			}
			
			// A DropJinXuan window with the free draw available opens a DropJinXi window for drop
			// 10002 instead and closes itself. dropMore is cleared first so its own close chains
			// nothing more, and AI is stopped again afterwards for the new window.
			if(this.gameObject.name=="DropJinXuan")
			{
				if (game.GetShowFreeLB())
				{

					//聚宝盒免费抽取
					
					GameObject obj = SceneManager.Instance.CurrentSence.ShowWindow("DropJinXi");
					if( obj != null ){
						DropVO drop = DropUtils.GetDropVO(10002);
						DropBoxWindow dropBoxWindow = obj.GetComponent<DropBoxWindow>();
						dropBoxWindow.dropMore = false;
						
						dropBoxWindow.Show(drop);
					}
					dropMore = false;
					tClose();
					SceneManager.Instance.CurrentSence.StopAllAI(true);
				}
			}
		}
		
		/// <summary>
		/// Runs after OnStart. It fills the texts from the drop, picks the pay or get label, builds
		/// the submit code, shows the first three items and subscribes to server replies, which
		/// OnClose unsubscribes.
		/// </summary>
		public void Show( DropVO item )
		{
			dropItem = item;
			GiftManager.Instance.OpenGiftView(dropItem.payid);
            if (dropItem != null)
            {

                // When no price is shown, msg2 is blanked and the price graphic is hidden.
                if (GiftManager.Instance.ShowPrice())
                {
					labMsg.text = dropItem.msg2;
                }
                else
                {
                    labMsg.text = string.Empty;
		            if( textPrice != null ){
		                textPrice.SetActive(false);
		            }
                }
                // A true ShowButton selects the pay label; otherwise the get label is shown and
                // the price graphic and close button are dimmed.
                if (GiftManager.Instance.ShowButton())
                {
                    labGet.SetActive(false);
		            labPay.SetActive(true);
                }
                else
                {
                    labGet.SetActive(true);
		            labPay.SetActive(false);
		            if( textPrice != null ){
		                textPrice.GetComponent<UITexture>().alpha = .4f;
                         }
		            if( btnClose != null ){
		                 btnClose.GetComponent<UIButton>().defaultColor = new Color(1,1,1,0.5f);
		            }
                    
                }
                labTips.text = dropItem.msg1;
			code = dropItem.serverKey;
			// Without a server key, the code comes from LocalManager.MakeLocalDrop, given the drop
			// id and the ids of all its items.
			if( code == string.Empty ){
				List<int> nwais = new List<int>();
				foreach (ItemVO element in dropItem.items)
				{
					nwais.Add(element.id);
				}
				code = LocalManager.Instance.MakeLocalDrop(dropItem.id, nwais).ToString();
			}
			
			// Items 0, 1 and 2 are read directly, so the drop needs at least three items; each
			// label reads name, then "x", then count.
			ItemVO ar = dropItem.items[0];
			item1.mainTexture = ResourcesManager.Instance.LoadGoodsIcon(ar.icon);
			labItem1.text = ar.name + "x" + ar.num;
			ar = dropItem.items[1];
			item2.mainTexture = ResourcesManager.Instance.LoadGoodsIcon(ar.icon);
			labItem2.text = ar.name + "x" + ar.num;
			ar = dropItem.items[2];
			item3.mainTexture = ResourcesManager.Instance.LoadGoodsIcon(ar.icon);
			labItem3.text = ar.name + "x" + ar.num;

            //免费抽取状态
            if (this.gameObject.name == "DropJinXuan")
            {
                labGet.SetActive(true);
                labPay.SetActive(false);
                if (labFree != null)
                {
                    labFree.SetActive(true);
                }
}
            }
			NetManager.Instance.OnReceiveServerData += OnReceiveServerData;
		}

		private void GetHandler(GameObject go)
        {
            // A priced drop first stores its price on SceneManager and goes through the scene's
            // payment check, with SubmitHandler as the callback; a free drop is submitted at once.
            if(dropItem.price > 0f) {
                SceneManager.Instance.price = dropItem.price;
                SceneManager.Instance.CurrentSence.PayMentCheck(dropItem.payid, SubmitHandler);
            }else{
                SubmitHandler();
            }
		}

        private void SubmitHandler() {
            // Sends command 30005 with the code built in Show and the price as text.
            CCMD30005 u = new CCMD30005();
            u.code = code;
            u.price = dropItem.price.ToString();
            SendDataToServer(30005, u); 
        }
		
		private void OnReceiveServerData (int cmd, BaseCommand data)
		{
			switch (cmd)
			{
				// The claim reply shows a success tip only when goods were received, and closes
				// the window either way.
				case 30005:
					if (data.gotGoodsDic.Values.Count > 0)
					{
						AlertMessageTip(LanguageManager.Instance.GetValueByKey("GET_AWARD_SUCCESS"));
					}
					Close();
					break;
				default:
					break;
			}
		}
		
		public override void OnClose (GameObject button)
		{
			// Cleanup happens before any chained window opens: the home position is reset, and
			// tClose and the network handler are unregistered.
			if( isFromHome ){
				((HomeScene)SceneManager.Instance.CurrentSence).PlayPosition(false);
			}
			DropBoxDelegate.Instance.Remove(tClose);
			NetManager.Instance.OnReceiveServerData -= OnReceiveServerData;
			// With dropMore set, map 101 chains to DropJinXi with drop 10002 and map 102 to
			// DropHaoHua with drop 10003. In those two cases AI stays stopped for the new window;
			// every other path resumes it.
			if( dropMore )
			{
				if(SceneManager.Instance.CurMapId == 101)
				{
					GameObject obj = SceneManager.Instance.CurrentSence.ShowWindow("DropJinXi");
					if( obj != null ){
						DropVO drop = DropUtils.GetDropVO(10002);
						DropBoxWindow dropBoxWindow = obj.GetComponent<DropBoxWindow>();
						dropBoxWindow.dropMore = false;
						
						dropBoxWindow.Show(drop);
					}
				}
				else if(SceneManager.Instance.CurMapId == 102)
				{
					GameObject obj = SceneManager.Instance.CurrentSence.ShowWindow("DropHaoHua");
					if( obj != null ){
						DropVO drop = DropUtils.GetDropVO(10003);
						DropBoxWindow dropBoxWindow = obj.GetComponent<DropBoxWindow>();
						dropBoxWindow.dropMore = false;
						
						dropBoxWindow.Show(drop);
					}
				}
				else
				{
					SceneManager.Instance.CurrentSence.StopAllAI( false );
				}
			}
			else
			{
				SceneManager.Instance.CurrentSence.StopAllAI( false );
			}
			
			if( isSubmit ){
				FuBenEndTimerWin.Instance.ShowFightOverPanel();
			}
			base.OnClose (button);
		}
		
		private void TOnClose( GameObject button )
		{
			tClose();
		}
		
		/// <summary>
		/// Shared by the close button and DropBoxDelegate.Run. When GiftManager asks for a payment
		/// on cancel, a payment check starts for payid plus 100, so 205 becomes 305, and payid must
		/// parse as an integer. The window then closes without waiting for that check.
		/// </summary>
		private void tClose()
		{
            if (GiftManager.Instance.IsPaymentForCancel())
            {
                int payId = int.Parse(dropItem.payid);
                payId = payId + 100;
                SceneManager.Instance.CurrentSence.PayMentCheck(payId.ToString(), SubmitHandler);
            }
            Close();
		}
	}
    
    /// <summary>
    /// Lazily created singleton holding a multicast delegate of close callbacks. Drop windows add
    /// tClose in OnStart and remove it in OnClose, and Run invokes every registered callback, doing
    /// nothing when none are registered.
    /// </summary>
    public class DropBoxDelegate
    {
        public delegate void DropDelegate();
        
		private DropDelegate _doDelegate;
		
		private static DropBoxDelegate _instance;
		
		public static DropBoxDelegate Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new DropBoxDelegate();
			
				}
				return _instance;
			}
		}
		
		public void Add(DropDelegate fun)
		{
			_doDelegate += fun;
		}
		public void Remove(DropDelegate fun)
		{
			_doDelegate -= fun;
		}
		public void Run()
		{
			if (_doDelegate != null)
			{
				_doDelegate();
			}
		}
    }
}
