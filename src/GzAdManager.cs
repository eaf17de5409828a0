/*
 * Routes ad requests to one of two backends: YOMOB_Manager, or the older AdsManager and IronSource
 * path. isYomobLogic picks the backend for setup, rewarded video, interstitials and pause
 * handling, while isShowYOMOBInsertScreen picks it for inner video ads. Since isIOS and isGP
 * return false, both come down to IS_YOMOB plus the CN channel check in isJinliChannel. The
 * remaining methods are channel tests built on UmengUtils.m_channel and DeviceHelper.getChannel.
 */
using UnityEngine;

public class GzAdManager {
    public GzAdManager() { }    //广告相关的接口放在这里，广告平台修改由这个类来改变
    public static bool IS_YOMOB = true;    
    public static bool IS_YOMOB_BUG_LOGIC=true;    
    public static void init()
    {
        // Only the YOMOB_Manager path needs setup here; listeners are attached before preloadAd so
        // the preload success callback can record its result.
        if (isYomobLogic())
        {
            YOMOB_Manager.init();
            YOMOB_Manager.initListener();
            YOMOB_Manager.preloadAd();
        }
        else {
        }
    }
    //切换广告渠道 和iron里方法同名的方法
    public static void showInsertScreen()
    {
        if (isYomobLogic())
        {
            //********播放其他插屏广告***********
            YOMOB_Manager.playInner();
        }
        else
        {
            // The old path's bool result is discarded because this method returns nothing.
            Singleton<AdsManager>.Instance.showInsertScreenOld();
        }

    }
    /// <summary>
    /// 播放激励视频
    /// </summary>
    /// <returns></returns>
    public static bool showVideo() {
      
        if (isYomobLogic())//使用异盟的视频
        {
            return YOMOB_Manager.playVideo();
        }
        else {
            return Singleton<AdsManager>.Instance.showLoginVideo(false);
        }

    }
    public static bool IsNeedShowVedioAdCN()
    {
        //*************gionee-进利渠道---异盟广告****************
        return isJinliChannel() || isToutiaochannel();
    }
    /// <summary>
    /// 播放视频插播广告
    /// </summary>
    /// <returns></returns>
    public static bool showInnerVideo()
    {
        Debug.LogError("播 放视频 广告");
        bool isSee = false;
        // On a successful show, an event tagged with the backend name is sent through FentaRel; a
        // failed show sends nothing.
        if (isShowYOMOBInsertScreen())//使用异盟的插播
        {
            //******播放异盟插播视频**********
           isSee = YOMOB_Manager.playInnerVideo();
           if (isSee)
           {
               FentaRel.TKEventOfValue("TKE_INSERT_ADVERTISE_START", "YomobInsert");
           }
           return isSee;
        }
        else
        {
            //************其他的广告使用OldInsert*******
            isSee = Singleton<AdsManager>.Instance.showInsertScreenOld();
            if (isSee)
            {
                FentaRel.TKEventOfValue("TKE_INSERT_ADVERTISE_START", "OldInsert");
            }
            return isSee;
            
        }
       
    }
    public static bool isJinliChannel() {
       bool isSee= false;
        // True only when UmengUtils.m_channel is CN and the device channel string matches; any
        // other channel type returns false without reading the device channel.
        if (UmengUtils.m_channel == ChannelType.CN)
        {
           isSee= DeviceHelper.getChannel().Equals("gionee");
           if (isSee)
           {
              
           }
        }
        return isSee;
    
    }

    //这个方法判断是否为异盟的划分（**ironsouce是废弃的**）
    //1，对于gp异盟广告包括：视频与插屏流程
    //2，对于IOS大陆是异盟广告：视频与插屏
    //3，金立渠道的视频与插屏
    //其他为ironSource
    public static bool isYomobLogic()
    {
        if (IS_YOMOB)
        {
            // With isIOS and isGP fixed to false, this reduces to isJinliChannel while IS_YOMOB is
            // set.
            return isIOS() || isGP() || isJinliChannel();

        }
        return false;
    }
    public static bool isTaptap()
    {
       return UmengUtils.m_channel == ChannelType.TapTap;
    }
    public static bool isIOS()
    {
        return false;

    }
    public static bool isGP()
    {
        return false;//*********不统一GP及TapTap************

    }
    /// <summary>
    /// 是否可以看视频
    /// </summary>
    /// <returns></returns>
    public static bool isCanShowVideo() {
        bool isSee = false;
        if (isYomobLogic())
        {
            isSee = YOMOB_Manager.isCanShowVideo();
        }
        else {
            // The non-YOMOB path asks IronSource.Agent whether a rewarded video is available.
            isSee = IronSource.Agent.isRewardedVideoAvailable();
        }
        Debug.LogError("是否可以看视频 " + isSee);
        return isSee;
    }
    /// <summary>
    /// iron广告暂停方法
    /// </summary>
    /// <param name="isPaused"></param>
    public static void adPause(bool isPaused) {
        // The YOMOB path has no pause hook, so pausing reaches only the IronSource path.
        if (isYomobLogic())
        {
        }
        else
        {
            //***********不使用异盟广告*********
            IronSourceUtils.adPause(isPaused);
        }
    }
    /// <summary>
    /// 是否能出广告
    /// </summary>
    /// <returns></returns>
    public static bool canAD() {
        // True if any one channel test passes; the checks run left to right and stop at the first
        // match.
        return isGPChannel() || isTaptaphannel() || isIOSChannel() || isToutiaochannel() || IsNeedShowVedioAdCN();

    }
    /// <summary>
    /// 是否展示插屏
    /// </summary>
    /// <returns></returns>
    public static bool isShowYOMOBInsertScreen() {
        if (IS_YOMOB)
        {
            return isGP() || isIOS() || isJinliChannel();
        }
        return false;
    }
    public static bool isGPChannel()
    {
        return (UmengUtils.m_channel == ChannelType.GP);
    }
    public static bool isIOSChannel()
    {
        return (UmengUtils.m_channel == ChannelType.Ios);

    }
    public static bool isTaptaphannel()
    {

        return (UmengUtils.m_channel == ChannelType.TapTap);
    }
    public static bool isToutiaochannel()
    {
        return DeviceHelper.getChannel().Equals("toutiao");

    }
    public static bool isOppo()
    {
        return DeviceHelper.getChannel().Equals("oppo");
    }
    public static bool isVivo()
    {
        return DeviceHelper.getChannel().Equals("vivo");
    }
    public static bool isYingYongBao()
    {
        return DeviceHelper.getChannel().Equals("yingyongbao");
    }
    public static bool MaskAds()
    {
        // Returns true for a CN build whose device channel is none of the three listed strings,
        // and false for every other channel type.
        if (UmengUtils.m_channel == ChannelType.CN)
        {
            string ch = DeviceHelper.getChannel();
            if (!(ch.Equals("oppo")) && !(ch.Equals("vivo")) && !(ch.Equals("yingyongbao")))
            {
                return true;
            }
        }

        return false;
    }
    public static bool isVedioCanShow(int scene)
    {
        // Asks the native Android side through the adCanShow call, passing 1 and the scene number,
        // and returns its answer unchanged.
        bool result=Singleton<AndroidNativeUtils>.Instance.Call_bool("adCanShow", 1, scene);

        return result;
    }

}
