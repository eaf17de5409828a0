// Stand-in for the TalkingData SDK's TDGAVirtualCurrency (the SDK can't be had here): each call logs
// the charge event and sends nothing.
using UnityEngine;

public class TDGAVirtualCurrency
{
    public static void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType)
    {
        Debug.Log("TalkingData charge request " + orderId + " " + iapId + " " + currencyAmount + " " + currencyType + " " + paymentType);
    }

    public static void OnChargeSuccess(string orderId) { Debug.Log("TalkingData charge success " + orderId); }
}
