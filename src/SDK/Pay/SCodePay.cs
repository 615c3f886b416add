/*
 * Payment backend that sends payments to a Java GiftController on Android and to Billing
 * elsewhere, and chooses how to exit from GiftManager. PayComplete and PayFailed report 1 or 0 to
 * the current scene. ShowGift turns a three-part string into a local drop, sends the drop's result
 * as command 30005 and subscribes for the reply. OnReceiveServerData shows any goods received,
 * hides loading and unsubscribes itself.
 */
using System;
using System.Collections.Generic;
using SDK.Reference;
using UnityEngine;
using BrateLix.HUD;
using BrateLix.Net;
using BrateLix.Net.Command;
using BrateLix.Scene;
using BralaVio.FightCorpse.HUD.Windows;

namespace SDK.Pay
{
	public class SCodePay : BasePay
	{
		public SCodePay()
		{
		}
		
		public override void Pay(string identifier)
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.bribevo.scode.GiftController"))
				{
					androidJavaClass.CallStatic("payment", new object[]
					{
						identifier
					});
				}
			}
			else
			{
				Billing.Pay(this, identifier);
			}
		}
		
		public override void OnExit()
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				// When ShowExit is true the app quits at once; otherwise the Java side's onExit
				// handles exit.
				if (GiftManager.Instance.ShowExit())
				{
					Application.Quit();
				}
				else
				{
					using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.bribevo.scode.GiftController"))
					{
						androidJavaClass.CallStatic("onExit", new object[0]);
					}
				}
			}
			else
			{
				Application.Quit();
			}
		}
		
		public void PayComplete(string str)
		{
			Debug.Log("complete >>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> " + str);
			BrateLix.Scene.SceneManager.Instance.CurrentSence.OnPayCallBack(1);
		}
		
		public void PayFailed(string str)
		{
			Debug.Log("failed >>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> " + str);
			BrateLix.Scene.SceneManager.Instance.CurrentSence.OnPayCallBack(0);
		}
		
		public void ShowGift(string actGift)
		{
			// E.g. "3|5|8" gives 3, 5 and 8; any other count of parts does nothing, and a
			// non-numeric part makes int.Parse throw FormatException.
			string[] array = actGift.Split(new char[]
			{
				'|'
			});
			if (array.Length == 3)
			{
				// The drop is always made for spot 10011 with the three parsed numbers.
				int spotId = 10011;
				List<int> list = new List<int>();
				string[] array2 = array;
				for (int i = 0; i < array2.Length; i++)
				{
					string value = array2[i];
					list.Add(int.Parse(value));
				}
				BrateLix.Net.NetManager instance = BrateLix.Net.NetManager.Instance;
				// Subscribed before the request is sent so the 30005 reply is not missed.
				instance.OnReceiveServerData = (ReceiveNetWorkData)Delegate.Combine(instance.OnReceiveServerData, new ReceiveNetWorkData(this.OnReceiveServerData));
				BrateLix.Local.LocalManager instance2 = BrateLix.Local.LocalManager.Instance;
				// The int returned by MakeLocalDrop becomes the code sent to the server.
				int spotGood = instance2.MakeLocalDrop(spotId, list);
				string code = spotGood.ToString();
				this.SubmitHandler(code);
			}
		}
		
		private void SubmitHandler(string code)
		{
			CCMD30005 baseCommand = new CCMD30005();
			baseCommand.code = code;
			BrateLix.Net.NetManager.Instance.SendData(30005, baseCommand);
		}
		
		private void OnReceiveServerData(int cmd, BaseCommand data)
		{
			// Other commands are ignored and leave the subscription in place until the 30005 reply
			// arrives.
			if (cmd != 30005)
			{
				return;
			}
			// The goods window opens only when at least one item was received; loading is hidden
			// either way.
			if (data.gotGoodsDic.Values.Count > 0)
			{
				GetGoodsWin component = BrateLix.Scene.SceneManager.Instance.CurrentSence.ShowWindow("GetGoodsWin").GetComponent<GetGoodsWin>();
				component.SetData(data.gotGoodsDic);
			}
			BrateLix.HUD.HUDManager.Instance.ShowLoading(false);
			BrateLix.Net.NetManager instance = BrateLix.Net.NetManager.Instance;
			// A new delegate with the same target and method compares equal, so this removes the
			// handler added in ShowGift.
			instance.OnReceiveServerData = (ReceiveNetWorkData)Delegate.Remove(instance.OnReceiveServerData, new ReceiveNetWorkData(this.OnReceiveServerData));
		}
	}
}
