// Stand-in for the in-app billing plugin: it answers unpaid, so a purchase or a restore it is asked
// for never raises the purchase event. Only a test reports a paid purchase, through
// ReportPaidPurchaseForTest.
using System;
using UnityEngine;

public static class IAPPlugin
{
    public static event Action<string> onPurchaseSuccessfullEvent;

    public static void BuyProduct(string sku) { Player.Print("billing: buy " + sku + ": not paid"); }

    public static void RestorePurchases() { Player.Print("billing: restore: nothing restored"); }

    public static void ReportPaidPurchaseForTest(string sku)
    {
        if (onPurchaseSuccessfullEvent != null) onPurchaseSuccessfullEvent(sku);
    }
}
