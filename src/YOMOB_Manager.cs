/*
 * Wraps the Together.TGSDK ad SDK. YOMOB_Manager initialises it once, picks scene keys, wires
 * YOMOB_Listener's static methods in as SDK callbacks and shows ads by key, while YOMOB_Sta
 * records whether init and preload have happened. Nearly all callbacks only log; the exceptions
 * are preload success, which sets the preload flag, and reward success, which hands off to
 * AdsManager.
 */
using UnityEngine;
using System.Xml.Serialization;
public class YOMOB_Listener {
   public static void PreloadAdSuccessCallback(string param) {
        Debug.LogError("加载成功");
        // This is the only place the preload flag turns true; a failed preload leaves it false, so
        // preloadAd will try again.
        YOMOB_Manager.sta.setIsPreload(true);  
    }

    public static void PreloadAdFailedCallback(string param) {
        Debug.LogError("加载失败");
    }

    public static void CPAdLoadedCallback(string param) {
        Debug.LogError("静态插屏文件已经准备好");
    }

    public static void VideoAdLoadedCallback(string param) {
        Debug.LogError("视频广告已经准备好");
    }

    public static void OnADShowSuccess(string ret) {
        Debug.LogError("广告开始播放");
    }

    public static void OnAdShowFailed(string error) {
        Debug.LogError("广告播放失败" + error);
    }

    public static void OnAdComplete(string ret) {
        Debug.LogError("视频 广告 视频 播 放结束 " + ret);
    }

    public static void OnAdClose(string str) {
        Debug.LogError("广告关闭回调");
    }

    public static void OnAdClick(string str) {
        Debug.LogError("广告被 用户点击");
    }

    public static void OnAdRewardSuccess(string str) {
        Debug.LogError("奖励类广告达成领奖条件 可以发放");
        // Passes reward completion on to AdsManager.showLoginVideoComplete.
        Singleton<AdsManager>.Instance.showLoginVideoComplete();
    }

    public static void OnAdRewardFailed(string str) {
        Debug.LogError("奖励类广告未达成领奖条件 不可以发放");
    }

	public static void OnBannerLoaded(string scene, string ret)
	{
		Debug.LogError ("banner 广告加载成功 ");
	}



	public static void OnBannerFailed(string scene,string ret, string error)
	{
		Debug.LogError ("banner 广告加载失败 可重新调用show接口重新展示");
	}

	public static void OnBannerClick(string scene,string ret)
	{
		Debug.LogError ("点击banner 广告");
	}




	public static void OnBannerClose(string scene,string ret)
	{
		Debug.LogError ("关闭banner广告");
	}

}





public class YOMOB_Manager{


    public static string appkey = "YOUR_YOMOB_APP_KEY";


    //默认的Key 的场景
    public static string defaultSceneKey = "YOUR_YOMOB_SCENE_KEY";

    public static string defaultInnerVideoKey = "YOUR_YOMOB_INNER_VIDEO_KEY";
    public static string defaultInnerKey = "YOUR_YOMOB_INNER_KEY";

    /// <summary>
    /// Shared init and preload state for all static calls.
    /// </summary>
    public static YOMOB_Sta sta = new YOMOB_Sta();



    /// <summary>
    /// When true, init turns on SDK debug mode and every play call opens the SDK test view instead
    /// of a real ad.
    /// </summary>
    public static bool isTest = false;

    public static void init() {
        if (!GzAdManager.isYomobLogic()) {
            return;
        }

        // Guards against a second Initialize; the flag is set only after Initialize returns.
        if (sta.isInit()) {
            return;
        }
        if (isTest) {
            setDebug(true);
        }
        // The GP keys must be swapped in before Initialize, which reads appkey.
        if (GzAdManager.isGP()) {
            appkey = "YOUR_YOMOB_GP_APP_KEY";
            defaultSceneKey = "YOUR_YOMOB_GP_SCENE_KEY";

            defaultInnerVideoKey = "YOUR_YOMOB_GP_INNER_VIDEO_KEY";
        }

        Together.TGSDK.Initialize(appkey);
        sta.setInit();
    }

    public static void preloadAd() {


        if (!GzAdManager.isYomobLogic()) {
            return;
        }

        // Skips reloading once a preload has succeeded.
        if (sta.isPreload()) {
            return;
        }
        Together.TGSDK.PreloadAd();
    }




    public static bool play(string key) {

        // Shows the ad only if the SDK reports one ready for this key, and returns whether it was
        // shown.
        if (Together.TGSDK.CouldShowAd(key)) {
            Together.TGSDK.ShowAd(key);
            return true;
        }
        return false;
        
    }

    /// <summary>
    /// Unlike play, this checks the backend choice first and answers false when YOMOB_Manager is
    /// not in use.
    /// </summary>
    public static bool isTGCould(string key) {
        if (!GzAdManager.isYomobLogic()) {
            return false;
        }
        return Together.TGSDK.CouldShowAd(key);

    }



    public static void playBanner(string key, string type, float x, float y, float w, float h, int interval) {
    }

    public static void setDebug(bool yn) {
        Together.TGSDK.SetDebugModel(yn);
    }

    public static void playTest(string key) {
        Together.TGSDK.ShowTestView(key);
    }

    public static void initListener() {
        // Preload callbacks and the show, reward and banner callbacks are wired separately; each
        // half returns early when YOMOB_Manager is not the chosen backend.
        initBaseListener();
        initEventListener();
    }

    static void initBaseListener() {

        if (!GzAdManager.isYomobLogic()) {
            return;
        }

        Together.TGSDK.PreloadAdSuccessCallback = YOMOB_Listener.PreloadAdSuccessCallback;
        Together.TGSDK.PreloadAdFailedCallback = YOMOB_Listener.PreloadAdFailedCallback;
        Together.TGSDK.CPAdLoadedCallback = YOMOB_Listener.CPAdLoadedCallback;
        Together.TGSDK.VideoAdLoadedCallback = YOMOB_Listener.VideoAdLoadedCallback;
    }

    static void initEventListener() {

        if (!GzAdManager.isYomobLogic()) {
            return;
        }

        Together.TGSDK.AdShowSuccessCallback = YOMOB_Listener.OnADShowSuccess;
        Together.TGSDK.AdShowFailedCallback = YOMOB_Listener.OnAdShowFailed;
        Together.TGSDK.AdCompleteCallback = YOMOB_Listener.OnAdComplete;
        Together.TGSDK.AdCloseCallback = YOMOB_Listener.OnAdClose;
        Together.TGSDK.AdClickCallback = YOMOB_Listener.OnAdClick;
        Together.TGSDK.AdRewardSuccessCallback = YOMOB_Listener.OnAdRewardSuccess;
        Together.TGSDK.AdRewardFailedCallback = YOMOB_Listener.OnAdRewardFailed;
		Together.TGSDK.BannerLoadedCallback =YOMOB_Listener.OnBannerLoaded;
		Together.TGSDK.BannerFailedCallback = YOMOB_Listener.OnBannerFailed;
		Together.TGSDK.BannerClickCallback = YOMOB_Listener.OnBannerClick;
		Together.TGSDK.BannerCloseCallback = YOMOB_Listener.OnBannerClose;

    }


    public static bool playLogic(string key) {
        // Test mode reports success without checking whether an ad is ready.
        if (isTest) {
            playTest(key);
            return true;
        }

        return play(key);
    }

    public static bool playInnerVideo() {
        return playLogic(defaultInnerVideoKey);
    }

    public static bool playInner() {
        return playLogic(defaultInnerKey);
    }

    /// <summary>
    /// Rewarded video plays under defaultSceneKey, the same key isCanShowVideo checks, so the
    /// readiness check and the show refer to the same placement.
    /// </summary>
    public static bool playVideo() {
        return playLogic(defaultSceneKey);
    }

    public static bool isCanShowVideo() {
        return isTGCould(defaultSceneKey);
    }



}

public class YOMOB_Sta {



    bool _isInit = false;

    bool _isPreload = false;


    public bool isInit() {
        return _isInit;
    }

    public void setInit() {
        _isInit = true;
    }

    public void setIsPreload(bool yn) {
        _isPreload = yn;
    }

    public bool isPreload() {
        return _isPreload;
    }

    /// <summary>
    /// Builds a debug report of the two flags and the current AdScene name, readiness and index;
    /// AdScene.instance must be set before calling.
    /// </summary>
    public string getMessage() {
        string s = "是否初始化成功 " + isInit();
        s += "\r\n广告是否准备好" + isPreload();

        s+="\r\n" + AdScene.instance.getSceneName();

        s += "\r\n" + YOMOB_Manager.isTGCould(AdScene.instance.getSceneName());

        s += "\r\n" + AdScene.instance.getIndex();
        return s;
    }
}
