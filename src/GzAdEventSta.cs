/// <summary>
/// Ad statistics: reports clicks, load failures and completions through FentaRel events.
/// </summary>
public class GzAdEventSta {
    public GzAdEventSta() { }
    //对广告数据统计的类
    //统计的方法
    //点击广告统计
    //广告视频异常统计
    #region 单列
    private static GzAdEventSta instance = null;

    /// <summary>
    /// Lazy singleton with no locking, so it is meant to be called from the main thread.
    /// </summary>
    public static GzAdEventSta Instance() {
        if (instance == null)
        {
            instance = new GzAdEventSta();
        }
        return instance;
    }
    #endregion

    private bool _isFail;
    /// <summary>
    /// 清除视频error
    /// </summary>
    public void clearFail() {
        _isFail = false;
    }
    /// <summary>
    /// 抓取videoAd.LoadedError的错误用于统计
    /// </summary>
    public void setIsFail() {
        // The failure event is sent only on the first failure after clearFail, so repeated load
        // errors count once.
        if (!_isFail)
        {
            FentaRel.TKEvent(FentaRel.TKE_PLAY_AD_VIDEO_FAIL);
        }
        _isFail = true;
    }
    /// <summary>
    /// 是否当前视频加载Error 用于判断是否统计正常
    /// </summary>
    /// <returns></returns>
    public bool isFail() {
        return _isFail;
    }
    /// <summary>
    /// 播放广告视频事件统计
    /// </summary>
    public  void setClickAdVideo() {
        FentaRel.TKEvent(FentaRel.TKE_CLICK_PLAY_AD_VIDEO);
        if (!isFail())
        {
            FentaRel.TKEvent(FentaRel.TKE_VALID_CLICK_PLAY_AD_VIDEO);
        }
    }

    /// <summary>
    /// 广告播放完事件统计
    /// </summary>
    /// <param name="uiType"></param>
    public void SetAdVideoComplete(string uiType)
    {
        // A null uiType is reported as "NONE", so the event always carries a value.
        if (uiType == null)
        {
            uiType = "NONE";
        }
        FentaRel.TKEventOfValue(FentaRel.TKE_ADVERTISE_COMPLETE, uiType);
        // The completion event name is built from the type of the UI at the top of the stack.
        FentaRel.TKEvent(FentaRel.TKE_ADVERTISE_COMPLETE_OVER_ + UIManager.GetStackTopUIType().ToString());
    }


}
