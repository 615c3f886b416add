// Stands in for the store behind the game's pay plug-in (on Android the plug-in takes the payment and
// answers the pay component's object by UnitySendMessage). No store is reached: every payment is
// answered unpaid ("PayFailed") in the next frame.
using System.Collections;
using UnityEngine;

public static class Billing
{
    public static void Pay(MonoBehaviour payer, string identifier)
    {
        payer.StartCoroutine(AnswerUnpaid(payer.gameObject, identifier));
    }

    static IEnumerator AnswerUnpaid(GameObject payer, string identifier)
    {
        yield return null;
        payer.SendMessage("PayFailed", identifier);
    }
}
