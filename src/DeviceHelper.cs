using UnityEngine;

/// <summary>
/// The device bridge: each call goes to the game's Java side (com.unity.sdks.DeviceHelper), which
/// answers purchases and the product list later through UnitySendMessage to AndroidNativeUtils.
/// </summary>
public class DeviceHelper
{
    static AndroidJavaClass _native;

    static AndroidJavaClass native
    {
        get
        {
            if (_native == null)
            {
                _native = new AndroidJavaClass("com.unity.sdks.DeviceHelper");
            }
            return _native;
        }
    }

    public static string getDeviceId() { return native.CallStatic<string>("getDeviceId"); }

    public static string getChannel() { return native.CallStatic<string>("getChannel"); }

    public static string getVersionCode() { return native.CallStatic<string>("getVersionCode"); }

    /// <summary>1 2G, 2 3G, 5 4G, 4 Wi-Fi.</summary>
    public static int getNetWorkState() { return native.CallStatic<int>("getNetWorkState"); }

    public static bool isNetworkReady() { return native.CallStatic<bool>("isNetworkReady"); }

    /// <summary>A section of the cloud config as JSON text; empty when there is none.</summary>
    public static string getCloudData(int type, string section) { return native.CallStatic<string>("getCloudData", type, section); }

    public static bool canShowFamilyGames() { return native.CallStatic<bool>("canShowFamilyGames"); }

    public static bool canShowFamilyGamesRedDot() { return native.CallStatic<bool>("canShowFamilyGamesRedDot"); }

    public static string getFamilyGamesData() { return native.CallStatic<string>("getFamilyGamesData"); }

    public static void clickFamilyGames(string json) { native.CallStatic("clickFamilyGames", json); }

    public static bool canShowResultInnerCard() { return native.CallStatic<bool>("canShowResultInnerCard"); }

    /// <summary>The result screen's card as JSON; null when there is none.</summary>
    public static string getResultInnerCardData() { return native.CallStatic<string>("getResultInnerCardData"); }

    public static void clickResultInnerCard(string json) { native.CallStatic("clickResultInnerCard", json); }

    public static bool canShowSettingInnerCard() { return native.CallStatic<bool>("canShowSettingInnerCard"); }

    public static bool canShowSettingInnerCardRedDot() { return native.CallStatic<bool>("canShowSettingInnerCardRedDot"); }

    public static void clickSettingInnerCard(string json) { native.CallStatic("clickSettingInnerCard", json); }

    public static bool isAppExsit(string packageName) { return native.CallStatic<bool>("isAppExsit", packageName); }

    public static bool isApplicationExsit(string json) { return native.CallStatic<bool>("isApplicationExsit", json); }

    public static void openFeedBack() { native.CallStatic("openFeedBack"); }

    public static void openURLWebView(string url) { native.CallStatic("openURLWebView", url); }

    public static void InsertScreenAdShowInformed(bool informed) { native.CallStatic("InsertScreenAdShowInformed", informed); }

    public static string GetAdJavaMessage() { return native.CallStatic<string>("GetAdJavaMessage"); }

    public static void CMPInitPurchase() { native.CallStatic("CMPInitPurchase"); }

    /// <summary>The product list arrives later in GamePurchaseManager.sendPurchaseInfo.</summary>
    public static void CMPRequestProducts() { native.CallStatic("CMPRequestProducts"); }

    /// <summary>The answer arrives later in GamePurchaseManager.payCallback.</summary>
    public static void CMPBuyProduct(string productId) { native.CallStatic("CMPBuyProduct", productId); }
}
