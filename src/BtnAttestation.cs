/*
 * Hides its game object on wake when the gift manager's certification control returns zero;
 * otherwise clicks are forwarded to the gift manager.
 */
using UnityEngine;
using SDK.Reference;

public class BtnAttestation : MonoBehaviour
{
	public BtnAttestation()
	{
	}
	
	private void Awake()
	{
		if (GiftManager.Instance.MMCertificationCtl() == 0)
		{
			gameObject.SetActive(false);
		}
	}
	
	public void ClickAttes()
	{
		GiftManager.Instance.MMCertificationClick();
	}
}
