/*
 * Payment backend that calls static methods of a Java class: Init passes the app id and key, and
 * Pay passes the identifier. The Java class is created with the component only on Android and
 * stays null elsewhere, so each call sits behind the same platform check. PayComplete and
 * PayFailed report 1 or 0 to the current scene.
 */
using UnityEngine;

namespace SDK.Pay
{
	public class MMPay : BasePay
	{
		private const string APPID = "YOUR_MM_APP_ID";
		
		private const string APPKEY = "YOUR_MM_APP_KEY";
		
		/// <summary>
		/// Set during field initialization, before the constructor body runs.
		/// </summary>
		private AndroidJavaClass klass = Application.platform == RuntimePlatform.Android ? new AndroidJavaClass("com.minigame.mmpay.MMPayUnity") : null;
		
		public MMPay()
		{
		}
		
		public override void Init()
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				this.klass.CallStatic("init", new object[] { APPID, APPKEY });
			}
		}
		
		public override void Pay(string identifier)
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				this.klass.CallStatic("DoPay", new object[] { identifier });
			}
		}
		
		private void PayComplete(string str)
		{
			Debug.Log("complete >>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> " + str);
			BrateLix.Scene.SceneManager.Instance.CurrentSence.OnPayCallBack(1);
		}
		
		private void PayFailed(string str)
		{
			Debug.Log("failed >>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> " + str);
			BrateLix.Scene.SceneManager.Instance.CurrentSence.OnPayCallBack(0);
		}
		
		/// <summary>
		/// Only logs its argument; nothing else happens on this message.
		/// </summary>
		private void payInit(string str)
		{
			Debug.Log("payInit >>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> " + str);
		}
	}
}
