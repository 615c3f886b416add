/*
 * SMS payment backend. Init loads a protobuf table of SMSPayVO entries keyed by int from
 * smspay.txt and, on Android, a Java payment class. Pay parses the code, looks up the entry and
 * shows a localized confirmation with name and price; confirming runs DoPay, which places the
 * order on the Android UI thread. OnPayCallBack passes a numeric result string on to the current
 * scene.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SDK.Pay.VO;
using UnityEngine;
using BrateLix.LocalData;
using BrateLix.Scene;
using BralaVio.FightCorpse.Common;
using ProtoBuf;

namespace SDK.Pay
{
	public class SMSPay : BasePay
	{
		private Dictionary<int, SMSPayVO> _dict;
		
		private AndroidJavaClass klass;
		
		private SMSPayVO selSMSPayVO;
		
		public SMSPay()
		{
		}
		
		public override void Init()
		{
			using (Stream stream = LocalDataManager.Instance.LoadProtoBufFile("smspay.txt"))
			{
				this._dict = Serializer.Deserialize<Dictionary<int, SMSPayVO>>(stream);
				stream.Close();
				stream.Dispose();
			}
			if (Application.platform == RuntimePlatform.Android)
			{
				this.klass = new AndroidJavaClass("com.bribevo.zombiebane.SMSPayMent");
			}
		}
		
		public override void Pay(string paycode)
		{
			// Cleared first so a failed lookup leaves no earlier entry behind for DoPay.
			this.selSMSPayVO = null;
			// A non-numeric code makes int.Parse throw FormatException; an unknown key returns
			// without any prompt.
			int key = int.Parse(paycode);
			if (this._dict.ContainsKey(key))
			{
				BrateLix.Scene.SceneManager.Instance.ShowLoading(false);
				this.selSMSPayVO = this._dict[key];
				string valueByKey = LanguageManager.Instance.GetValueByKey("PAYMENT_SMS_COMF");
				// #1 and #2 become name and price, and a literal backslash-n becomes a line break;
				// e.g. "Buy #1 for #2?" with name Gems and price 6 gives "Buy Gems for 6?".
				valueByKey = valueByKey.Replace("#1", this.selSMSPayVO.name);
				valueByKey = valueByKey.Replace("#2", this.selSMSPayVO.price);
				valueByKey = valueByKey.Replace(@"\n", Environment.NewLine);
				BrateLix.Scene.SceneManager.Instance.CurrentSence.AlertConfirm(valueByKey, new DelegateEvent(this.DoPay));
			}
		}
		
		private void DoPay()
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				// Off Android, confirming does nothing and no loading is shown.
				BrateLix.Scene.SceneManager.Instance.ShowLoading(true);
				AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				AndroidJavaObject curActivity = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
				// The order runs later on the UI thread and reads selSMSPayVO then, so a Pay call
				// in between would change which entry is ordered.
				curActivity.Call("runOnUiThread", new object[]
				{
					new AndroidJavaRunnable(delegate
					{
						this.klass.CallStatic("Order", new object[]
						{
							curActivity,
							this.selSMSPayVO.code,
							this.selSMSPayVO.telnum,
							"GameMain",
							"OnPayCallBack"
						});
					})
				});
			}
		}
		
		private void OnPayCallBack(string str)
		{
			// E.g. "1" passes 1 to the scene; a non-numeric string makes int.Parse throw.
			BrateLix.Scene.SceneManager.Instance.CurrentSence.OnPayCallBack(int.Parse(str));
		}
	}
}
