/*
 * Payment backend that forwards pay, exit and more-games requests to methods of the current
 * Android activity and does nothing on other platforms. PayComplete and PayFailed log their string
 * and report 1 or 0 to the current scene's pay callback.
 */
using UnityEngine;

namespace SDK.Pay
{
	public class EgamePay : BasePay
	{
		public EgamePay()
		{
		}
		
		public override void Pay(string identifier)
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				// The using block releases the Java class reference once the call returns; the
				// activity object fetched from it is not wrapped.
				using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					object[] args = new object[] { identifier };
					androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity").Call("order", args);
				}
			}
		}
		
		/// <summary>
		/// Off Android this does nothing, so the base class's Application.Quit is not reached here.
		/// </summary>
		public override void OnExit()
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity").Call("onExit", new object[0]);
				}
			}
		}
		
		public override void MoreGame()
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity").Call("moreGame", new object[0]);
				}
			}
		}
		
		private void PayComplete(string str)
		{
			// The string is only logged; the reported result depends on which of the two methods
			// is called, not on its content.
			Debug.Log("complete >>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> " + str);
			BrateLix.Scene.SceneManager.Instance.CurrentSence.OnPayCallBack(1);
		}
		
		private void PayFailed(string str)
		{
			Debug.Log("failed >>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>>> " + str);
			BrateLix.Scene.SceneManager.Instance.CurrentSence.OnPayCallBack(0);
		}
	}
}
