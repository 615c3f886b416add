/*
 * Payment backend that calls onPay and onExit on the current Android activity and does nothing off
 * Android. PayComplete and PayFailed log their string and report 1 or 0 to the current scene's pay
 * callback.
 */
using UnityEngine;

namespace SDK.Pay
{
	public class UniPay : BasePay
	{
		public UniPay()
		{
		}
		
		public override void Pay(string identifier)
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				// The stacked using blocks release both the Java class and the activity reference
				// after the call.
				using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				using (AndroidJavaObject activity = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					object[] args = new object[] { identifier };
					activity.Call("onPay", args);
				}
			}
		}
		
		/// <summary>
		/// Does not call the base method, so off Android exiting does nothing instead of quitting.
		/// </summary>
		public override void OnExit()
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				using (AndroidJavaObject activity = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					activity.Call("onExit", new object[0]);
				}
			}
		}
		
		private void PayComplete(string str)
		{
			Debug.Log("complete >>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> " + str);
			// The string is only logged; success is always reported as 1 regardless of its
			// content.
			BrateLix.Scene.SceneManager.Instance.CurrentSence.OnPayCallBack(1);
		}
		
		private void PayFailed(string str)
		{
			Debug.Log("failed >>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> " + str);
			BrateLix.Scene.SceneManager.Instance.CurrentSence.OnPayCallBack(0);
		}
	}
}
