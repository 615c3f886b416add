/*
 * Base payment component whose hooks do nothing, except OnExit, which quits the app. DelayPay
 * schedules one Pay call after a delay through Unity's Invoke and ignores further requests until
 * it has fired.
 */
using UnityEngine;
using BrateLix.Scene;

namespace SDK.Pay
{
	public class BasePay : MonoBehaviour
	{
		private string payIdentifier;
		
		private bool isDelayPay;
		
		public BasePay()
		{
		}
		
		public virtual void Init()
		{
		}
		
		public virtual void CanProcessPayments()
		{
		}
		
		public void DelayPay(string identifier, float delayTime)
		{
			if (!this.isDelayPay)
			{
				this.isDelayPay = true;
				this.payIdentifier = identifier;
				// Invoke looks up CallDelayPay by name, so renaming that method silently stops
				// delayed payments.
				this.Invoke("CallDelayPay", delayTime);
			}
		}
		
		private void CallDelayPay()
		{
			SceneManager.Instance.ShowLoading(true);
			this.Pay(this.payIdentifier);
			// Cleared only after Pay has been called, so a new delayed payment can then be queued.
			this.isDelayPay = false;
		}
		
		public virtual void Pay(string identifier)
		{
		}
		
		public virtual void OnPause()
		{
		}
		
		public virtual void OnResume()
		{
		}
		
		public virtual void MoreGame()
		{
		}
		
		public virtual void OnExit()
		{
			Application.Quit();
		}
	}
}
