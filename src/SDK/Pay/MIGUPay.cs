/*
 * Payment backend that adds nothing to BasePay, so Pay does nothing and OnExit quits.
 */
using BrateLix.Scene;

namespace SDK.Pay
{
	public class MIGUPay : BasePay
	{
		public MIGUPay()
		{
		}
	}
}
