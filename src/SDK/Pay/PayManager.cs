/*
 * Singleton that attaches one payment component to a game object and routes calls to it. Add
 * reuses or adds a SCodePay and initializes it once, and later Add calls are ignored. Pay sends
 * ids of 100 and above straight to a Java class on Android; otherwise it looks up the identifier
 * in PayConfig and pays at once or after a delay. The other methods forward to the component and
 * do nothing before Add.
 */
using UnityEngine;
using BrateLix.Scene;
using BrateLix.HUD;
using BralaVio.FightCorpse.Main;

namespace SDK.Pay
{
	public class PayManager
	{
		private static readonly PayManager _instance = new PayManager();
		
		private BasePay _pay;
		
		private bool _inited;
		
		public static PayManager Instance
		{
			get
			{
				return PayManager._instance;
			}
		}
		
		public void Add(GameObject obj)
		{
			if (this._inited)
			{
				return;
			}
			this._pay = obj.GetComponent<SCodePay>();
			if (this._pay == null)
			{
				this._pay = obj.AddComponent<SCodePay>();
			}
			// Falls back to a plain BasePay only if adding SCodePay gave null.
			if (this._pay == null)
			{
				this._pay = obj.AddComponent<BasePay>();
			}
			this.Init();
		}
		
		public void Pay(int payid)
		{
			if (this._pay == null)
			{
				return;
			}
			// The cast throws InvalidCastException if MainManager.Instance is not a GameMain.
			GameMain gameMain = (GameMain)MainManager.Instance;
			// E.g. id 150 on Android goes to payment as "150" and returns; id 5, or any id off
			// Android, goes through PayConfig.
			if (payid >= 100 && Application.platform == RuntimePlatform.Android)
			{
				using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.bribevo.scode.GiftController"))
				{
					androidJavaClass.CallStatic("payment", new object[]
					{
						payid.ToString()
					});
				}
				Debug.Log("进入 = " + payid);
				return;
			}
			// Expects the id in PayConfig; a null result makes the next lines throw
			// NullReferenceException.
			PayVO payVOById = PayConfig.Instance.GetPayVOById(payid);
			// When ShowSamllLB is true, payment waits GetSamllLBDelay seconds and loading is shown
			// when it fires; otherwise loading is shown now.
			if (gameMain.ShowSamllLB())
			{
				this._pay.DelayPay(payVOById.identifier, gameMain.GetSamllLBDelay());
			}
			else
			{
				SceneManager.Instance.ShowLoading(true);
				this._pay.Pay(payVOById.identifier);
			}
		}
		
		public void MoreGame()
		{
			if (this._pay == null)
			{
				return;
			}
			this._pay.MoreGame();
		}
		
		public void OnPause()
		{
			if (this._pay == null)
			{
				return;
			}
			this._pay.OnPause();
		}
		
		public void OnResume()
		{
			if (this._pay == null)
			{
				return;
			}
			this._pay.OnResume();
		}
		
		public void OnExit()
		{
			if (this._pay == null)
			{
				return;
			}
			this._pay.OnExit();
		}
		
		private void Init()
		{
			if (this._pay == null)
			{
				return;
			}
			// Init and CanProcessPayments run once, in that order, before the flag is set.
			if (!this._inited)
			{
				this._pay.Init();
				this._pay.CanProcessPayments();
				this._inited = true;
			}
		}
		
		/// <summary>
		/// True when the network is not reachable.
		/// </summary>
		private bool connection
		{
			get
			{
				return Application.internetReachability == NetworkReachability.NotReachable;
			}
		}
	}
}
