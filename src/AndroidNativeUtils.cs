using UnityEngine;

/// <summary>
/// Calls on the Android activity, and the object that the Java side's UnitySendMessage answers
/// reach: the purchase result and the product list go on to GamePurchaseManager.
/// </summary>
public class AndroidNativeUtils : Singleton<AndroidNativeUtils>
{
    AndroidJavaObject _activity;

    AndroidJavaObject activity
    {
        get
        {
            if (_activity == null)
            {
                _activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
            }
            return _activity;
        }
    }

    public void Call(string methodName, params object[] args)
    {
        activity.Call(methodName, args);
    }

    public bool Call_bool(string methodName, params object[] args)
    {
        return activity.Call<bool>(methodName, args);
    }

    public string getChanel()
    {
        return activity.Call<string>("getChannel");
    }

    /// <summary>A notched ("heteromorphic") screen.</summary>
    public bool isHeteromorphism()
    {
        return Call_bool("isHeteromorphism");
    }

    public bool isExistGoogleMarket()
    {
        return Call_bool("isExistGoogleMarket");
    }

    public bool isWechatInstalled()
    {
        return Call_bool("isWechatInstalled");
    }

    void payCallback(string arg)
    {
        GamePurchaseManager.payCallback(arg);
    }

    void sendPurchaseInfo(string purchaseInfo)
    {
        GamePurchaseManager.sendPurchaseInfo(purchaseInfo);
    }
}
