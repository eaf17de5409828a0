// Stand-in for the phone's native layer: the game's own Java classes (com.unity.sdks.*), the Unity
// player and its activity, which AndroidJavaClass / AndroidJavaObject reach on a phone. It answers
// by class and member name: the device id, channel and version from plain settings (GAME_DEVICE_ID,
// GAME_CHANNEL, GAME_VERSION), a ready Wi-Fi network, no web view, no other app installed (the Play
// Store is the platform's own), family games and the result card only as set (GAME_FAMILY_GAMES, a
// JSON list; GAME_RESULT_CARD, a JSON object), a GDPR country only when GAME_GDPR is 1, no cloud data
// but the sections set as GAME_CLOUD_<section>, share and feedback only logged, an empty product
// list, and every purchase answered unpaid (status 200) through UnitySendMessage to the game's
// AndroidNativeUtils object, unless a test has called PayNextPurchase.
using System;
using UnityEngine;

namespace Native
{
    public static class AndroidNative
    {
        /// <summary>The game object that the Java side's UnitySendMessage answers reach.</summary>
        public const string Receiver = "AndroidNativeUtils";

        const int PAY_SUCESSED = 100, PAY_FAILED = 200;

        static int paidCount = -1;
        static int orders;

        /// <summary>For tests only: the next purchase is paid, and the player then holds diamondCount diamonds.</summary>
        public static void PayNextPurchase(int diamondCount) { paidCount = diamondCount; }

        static string Setting(string name, string plain) { return Environment.GetEnvironmentVariable(name) ?? plain; }

        internal static object Invoke(string className, string member, object[] args)
        {
            switch (className + "." + member)
            {
                case "com.unity3d.player.UnityPlayer.currentActivity":
                    return new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");

                case "com.unity.sdks.DeviceHelper.getDeviceId": return Setting("GAME_DEVICE_ID", "device-0001");
                case "com.unity.sdks.DeviceHelper.getChannel":
                case "com.unity3d.player.UnityPlayerActivity.getChannel": return Setting("GAME_CHANNEL", "gp");
                case "com.unity.sdks.DeviceHelper.getVersionCode": return Application.version;
                case "com.unity.sdks.DeviceHelper.getNetWorkState": return 4;
                case "com.unity.sdks.DeviceHelper.isNetworkReady": return true;
                case "com.unity.sdks.DeviceHelper.getCloudData": return Setting("GAME_CLOUD_" + args[1], string.Empty);
                case "com.unity.sdks.DeviceHelper.GetAdJavaMessage": return string.Empty;
                case "com.unity.sdks.DeviceHelper.getFamilyGamesData": return Setting("GAME_FAMILY_GAMES", "[]");
                case "com.unity.sdks.DeviceHelper.canShowFamilyGames": return Setting("GAME_FAMILY_GAMES", null) != null;
                case "com.unity.sdks.DeviceHelper.getResultInnerCardData": return Setting("GAME_RESULT_CARD", null);
                case "com.unity.sdks.DeviceHelper.canShowResultInnerCard": return Setting("GAME_RESULT_CARD", null) != null;
                case "com.unity.sdks.CMPGDPRUtils.checkIsGDPREnforcedCountry": return Setting("GAME_GDPR", "0") == "1";
                case "com.unity.sdks.DeviceHelper.canShowFamilyGamesRedDot":
                case "com.unity.sdks.DeviceHelper.canShowSettingInnerCard":
                case "com.unity.sdks.DeviceHelper.canShowSettingInnerCardRedDot":
                case "com.unity.sdks.DeviceHelper.isAppExsit":
                case "com.unity.sdks.DeviceHelper.isApplicationExsit":
                case "com.unity3d.player.UnityPlayerActivity.isHeteromorphism":
                case "com.unity3d.player.UnityPlayerActivity.isWechatInstalled": return false;
                case "com.unity3d.player.UnityPlayerActivity.isExistGoogleMarket":
                case "com.unity3d.player.UnityPlayerActivity.adCanShow": return true;

                case "com.unity.sdks.DeviceHelper.CMPRequestProducts":
                    UnitySendMessage(Receiver, "sendPurchaseInfo", "[]");
                    return null;
                case "com.unity.sdks.DeviceHelper.CMPBuyProduct":
                    string answer = "{\"status\":" + PAY_FAILED + ",\"productId\":\"" + args[0] + "\"}";
                    if (paidCount >= 0)
                        answer = "{\"status\":" + PAY_SUCESSED + ",\"productId\":\"" + args[0] + "\",\"orderId\":\"order-" + ++orders + "\",\"count\":" + paidCount + "}";
                    paidCount = -1;
                    UnitySendMessage(Receiver, "payCallback", answer);
                    return null;

                case "com.unity.sdks.DeviceHelper.CMPInitPurchase":
                case "com.unity.sdks.DeviceHelper.clickFamilyGames":
                case "com.unity.sdks.DeviceHelper.clickResultInnerCard":
                case "com.unity.sdks.DeviceHelper.clickSettingInnerCard":
                case "com.unity.sdks.DeviceHelper.openFeedBack":
                case "com.unity.sdks.DeviceHelper.openURLWebView":
                case "com.unity.sdks.DeviceHelper.InsertScreenAdShowInformed":
                case "com.unity.sdks.CMPGDPRUtils.initialize":
                case "com.unity.sdks.CMPGDPRUtils.setGDPRAgreedAdStayInformed":
                case "com.unity3d.player.UnityPlayerActivity.gotoOppoCommunity":
                case "com.unity.sdks.Share.<init>":
                case "com.unity.sdks.Share.Show":
                case "umeng.com.u3dcommon.UMU3DCommonSDK.init":
                    Debug.Log("native " + className + "." + member + "(" + string.Join(", ", args) + ")");
                    return null;
            }
            throw new MissingMethodException(className, member);
        }

        /// <summary>As the Java side's UnityPlayer.UnitySendMessage: calls the method on the named game object.</summary>
        static void UnitySendMessage(string objectName, string method, string message)
        {
            GameObject target = GameObject.Find(objectName);
            if (target == null)
            {
                Debug.LogWarning("UnitySendMessage: no object named " + objectName + " for " + method);
                return;
            }
            target.SendMessage(method, message);
        }
    }
}
